using UnityEngine;
using System.IO;
using System.Collections.Generic;
using BECodeLib;

//The boards of RobotSelect: shows the saved robots one at a time; the one shown is the one that plays
public class RobotViewPlatform : MonoBehaviour
{
	List<string> files = new List<string>();
	int index = -1;
	GameObject body;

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

		//built as BirthPoint builds robots
		string file = "robots/" + files[index];
		BECode be = new BECode();
		be.Load(file, false);
		be.GetSon("type");
		string type;
		be.Read(out type);
		be.ToParent("root");
		RobotParts parts = GameObject.Find("CreatingObjs").GetComponent<CreateManage>().GetRobotParts(type);
		body = (GameObject)Instantiate(parts.bodyPrefab, transform.position + new Vector3(0, 4, 0), Quaternion.identity);
		body.GetComponent<BodyState>().Initial(be, Team.Blue, parts);

		GameObject.Find("/Main Camera").GetComponent<RobotAnimsUI>().SetRobot(body, file);
		CrossScene.Instance().selectRobot = files[index];
	}
}
