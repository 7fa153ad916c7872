using UnityEngine;
using System.IO;
using System.Collections.Generic;

//The boards of RobotSelect: shows the saved robots one at a time, born here as BirthPoint makes robots; the one shown is the one that plays
public class RobotViewPlatform : BirthPoint
{
	List<string> files = new List<string>();
	int index = -1;

	void Start()
	{
		if(Directory.Exists("robots"))
		{
			foreach(FileInfo fi in new DirectoryInfo("robots").GetFiles())
			{
				if(fi.Name.IndexOf(".be5") >= 0)
					files.Add(fi.Name);
			}
		}
		files.Sort();
		Rotate();
	}

	//shows the next robot
	public void Rotate()
	{
		if(files.Count == 0)
			return;
		index = (index + 1) % files.Count;
		if(body)
			Destroy(body);

		file = "robots/" + files[index];
		Load();
		GameObject.Find("/Main Camera").GetComponent<RobotAnimsUI>().SetRobot(body, file);
		CrossScene.Instance().selectRobot = files[index];
	}
}
