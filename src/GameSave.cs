/*
 * The settings document (/name, /netarea, /lang, /level), kept in a file in the folder the game runs in.
 */
using System.IO;
using BECodeLib;

public class GameSave
{
	const string fileName = "gamesave.be";
	static GameSave instance;
	public BECode be = new BECode();

	public static GameSave Instance()
	{
		if (instance == null)
		{
			instance = new GameSave();
			if (File.Exists(fileName))
			{
				instance.be.Load(fileName, false);
			}
			else
			{
				instance.be.AddNode("root", "settings");
				instance.be.AddNode("name", string.Empty);
				instance.be.AddNode("netarea", (int)Lang.V.NetArea_Unknow);
				instance.be.AddNode("lang", (int)Lang.LanguageType.English);
				instance.be.AddNode("level", string.Empty);
				instance.Save();
			}
		}
		return instance;
	}

	public void Save()
	{
		be.Save(fileName, false);
	}
}
