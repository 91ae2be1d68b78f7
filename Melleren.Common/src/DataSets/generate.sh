#!/bin/sh
# Makes the typed DataSet classes (*.Designer.cs) from the schemas beside this script with Mono's
# xsd tool (package mono-devel / mono-complete), then makes every class partial, so that the
# hand-written members in <Name>.cs join them, and makes the XColumn properties and the table
# constructors public, since the other assemblies read them; a parent row passed as null to
# AddXRow leaves its key column unset, as in Visual Studio's DataSets. Run it after changing an
# .xsd and commit the result: the build compiles the committed *.Designer.cs files.
set -e
cd "$(dirname "$0")"
tmp=$(mktemp -d)
for name in PlantDocumentData PermissionData RB13Data; do
	xsd "$name.xsd" /dataset /language:CS /namespace:Melleren.Common /outputdir:"$tmp" >/dev/null
	sed -e 's/public class /public partial class /' \
	    -e 's/internal System\.Data\.DataColumn /public System.Data.DataColumn /' \
	    -e 's/internal \([A-Za-z0-9]*DataTable\)() :/public \1() :/' \
	    -e 's/^\( *\)\(parent[A-Za-z0-9_]*\)\[0\]/\1((\2 != null) ? \2[0] : null)/' \
	    "$tmp/$name.cs" > "$name.Designer.cs"
done
rm -r "$tmp"
