#!/bin/sh
# Run once (needs Mono's mcs and ImageMagick): writes the .resources files the project embeds.
# Every image and icon the designers' code looks up is a blank 16x16 placeholder.
set -e
cd "$(dirname "$0")"
tmp=$(mktemp -d)
convert -size 16x16 xc:none "$tmp/blank.ico"
cat > "$tmp/make.cs" <<'CS'
using System.Drawing;
using System.Resources;
class Make
{
	static void Write(string name, string key, object value)
	{
		using (ResourceWriter writer = new ResourceWriter(name + ".resources"))
			writer.AddResource(key, value);
	}
	static void Main(string[] args)
	{
		Bitmap image = new Bitmap(16, 16);
		Icon icon = new Icon(args[0]);
		Write("FreeFlowAdministrator.Properties.Resources", "copy1", image);
		foreach (string name in new string[] {"FolderControl", "UserControl", "ServerSettingsControl", "RegistrySettingsControl"})
		{
			using (ResourceWriter writer = new ResourceWriter("FreeFlowAdministrator." + name + ".resources"))
			{
				writer.AddResource("pictureBox1.Image", image);
				if (name == "FolderControl") writer.AddResource("noParentImage.Image", image);
				if (name == "UserControl") writer.AddResource("blankPasswordImage.Image", image);
				if (name == "ServerSettingsControl") writer.AddResource("raisedFlagImage.Image", image);
			}
		}
		Write("FreeFlowAdministrator.FolderForm", "$this.Icon", icon);
		Write("FreeFlowAdministrator.UserForm", "$this.Icon", icon);
	}
}
CS
mcs -r:System.Drawing -out:"$tmp/make.exe" "$tmp/make.cs"
mono "$tmp/make.exe" "$tmp/blank.ico"
rm -r "$tmp"
