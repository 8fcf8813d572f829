/*
 * Turns a settings asset's bytes into the XML text that Setting parses. The settings ship as plain
 * XML, so this reads the bytes as text (UTF-8 unless a byte order mark says otherwise).
 */
using System.IO;
using System.Text;

public static class Zml
{
	public static string LoadZml(byte[] data)
	{
		using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
			return reader.ReadToEnd();
	}
}
