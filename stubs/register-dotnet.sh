#!/usr/bin/env bash
# Stand-in for the host's .NET Framework registration: gives Mono's registry the HKLM key that
# AppBody.CheckDotNetFramework reads, Release 528040 (.NET Framework 4.8, which Mono's 4.8 profile
# stands for). Mono keeps HKLM under /etc/mono/registry, so this runs as root.
set -e
key="/etc/mono/registry/LocalMachine/software/microsoft/net framework setup/ndp/v4/full"
mkdir -p "$key"
printf '<values>\n<value name="Release"\ntype="int">528040</value>\n</values>\n' > "$key/values.xml"
