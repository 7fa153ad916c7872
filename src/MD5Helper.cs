/*
 * Saved robot and level files carry their content's MD5: "<name>.<md5 hex>.be5" in the same folder.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

public class MD5Helper
{
	static MD5Helper instance;
	static Regex hashed = new Regex(@"^(.*)\.[0-9a-f]{32}\.be5$");

	public static MD5Helper Instance()
	{
		if (instance == null)
		{
			instance = new MD5Helper();
		}
		return instance;
	}

	// The name the user typed; a folder part in front is kept.
	public string GetShortName(string name)
	{
		Match m = hashed.Match(name);
		return m.Success ? m.Groups[1].Value : name;
	}

	// Renames a just-saved file to "<short name>.<md5>.be5", replacing older saves of that short name.
	public void ChangeFileName(string path)
	{
		string full = Path.GetFullPath(path);
		string dir = Path.GetDirectoryName(full);
		string shortName = GetShortName(Path.GetFileName(path));
		string hash = string.Empty;
		using (MD5 md5 = MD5.Create())
		{
			foreach (byte b in md5.ComputeHash(File.ReadAllBytes(path)))
			{
				hash += b.ToString("x2");
			}
		}
		string dest = Path.Combine(dir, shortName + "." + hash + ".be5");
		foreach (string file in Directory.GetFiles(dir))
		{
			string name = Path.GetFileName(file);
			if (name != shortName && GetShortName(name) == shortName && file != full)
			{
				File.Delete(file);
			}
		}
		if (dest != full)
		{
			File.Move(full, dest);
		}
	}
}
