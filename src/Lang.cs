/*
 * Every text on screen, in English and in Simplified Chinese. The language chosen is kept in GameSave's /lang.
 */
using System.Collections.Generic;

/// <summary>
/// Holds every on-screen text keyed by V, with one string per language, and the language chosen for
/// this run; code fetches a text through S.
/// </summary>
public class Lang
{
	/// <summary>
	/// The values index each text array, so English is the first string and Chinese_Simplified the
	/// second. A new language needs a string at the matching position in every entry.
	/// </summary>
	public enum LanguageType
	{
		/// <summary>
		/// 0: the value GameSave writes as /lang when it creates a new settings file.
		/// </summary>
		English,
		/// <summary>
		/// 1. Instance casts the stored int straight to this type, so a /lang of 2 or more gives a
		/// value with no string at that index, and S then throws IndexOutOfRangeException.
		/// </summary>
		Chinese_Simplified
	}

	// Stored as int (/netarea, room comments): keep the order, add new values at the end.
	public enum V
	{
		/// <summary>
		/// The first four values are net areas: GameSave stores NetArea_Unknow as the default
		/// /netarea, and HallUI compares a room comment's suffix with the area's int.
		/// NetArea_Unknow is 0, CN_TELECOM 1, CN_UNICOM 2 and OtherArea 3.
		/// </summary>
		NetArea_Unknow, CN_TELECOM, CN_UNICOM, OtherArea,
		/// <summary>
		/// From here on the values serve as text keys for menus and editors. Short keys such as B,
		/// G, R and D work like the rest, and a key's name need not match its text: S(V.D) gives
		/// "Range" in English.
		/// </summary>
		Add_Animation, Add_Joint, AnimEditor, Animations, At_least_ONE_Buildling_at_left_side, B, Back, Back_to_Main_Menu,
		Cancel, Change, ChangeName, ChangeRobot, Close, ConnectedtoHost, D, Death, Delete, DifficultSetup, DownloadMap,
		DownloadMapOK, DownloadRobotOK, Downloadrobot, Edit_Animation, Edit_physics_part, EnemyDamageRate, EnemyHealthPoint,
		/// <summary>
		/// Foot_Stay through Foot_Jump run in the same order as FootState, so (V)((int)V.Foot_Stay
		/// + (int)f) gives the key for any FootState f.
		/// </summary>
		File_Browser, FootMenu, FootMenuDesc, Foot_Stay, Foot_Foward, Foot_Back, Foot_Left, Foot_Right, Foot_Rush,
		Foot_RushBack, Foot_RushLeft, Foot_RushRight, Foot_Jump, G, GameRoom, Game_Menu, JoinRoom, Key, Kill, Language,
		Language_Desc, Load, Map, Menu, MouseLeft, MouseMiddle, MouseRight, Name, NetArea, Next, Not_enough_points, OK,
		/// <summary>
		/// RotateDesc, like the _Desc keys, holds a longer text whose \n splits it over lines, next
		/// to a short title key.
		/// </summary>
		OpenDirectory, Ping, Play, Play_Animation, Players, Points, Press_any_key, Quit, R, RemoveJoint, Rotate, RotateDesc,
		Save, Score, SetMouseDragParam, Suicide, SuicideDesc, Super, SuperDesc, Test_your_design, Turn, UpDirectory,
		Uploadfile, You_need_this_to_buy_body_parts, button_to_Play_this_anim_in_game, kills, leaves_room, level_editor,
		level_editor_Desc, multi_game, multigame_Desc, noname, robot_editor, robot_editor_Desc, single_game,
		/// <summary>
		/// HallUI uses Refresh for its refresh button; the Block_ keys follow it.
		/// </summary>
		single_game_Desc, you_should_delete_some_weapons, Refresh,
		/// <summary>
		/// Block's descEnum field is a V, so a piece's description can be one of these Block_ keys.
		/// </summary>
		Block_Stone, Block_Wall, Block_Light, Block_SearchLight, Block_Color, Block_Power, Block_Add, Block_Gravity,
		Block_Threshold, Block_Timer, Block_Print, Block_Lazer, Block_Switch, Block_Button, Block_JoyStick, Block_Radar,
		Block_HealthGenerator, Block_EnergyGenerator, Block_Trap, Block_BlueBirth, Block_RedBirth, Block_AIRobot
	}

	/// <summary>
	/// One array per key, read by S at index (int)type. A key with no entry here makes S throw
	/// KeyNotFoundException, so each new V needs a line. Strings may carry \n for two-line labels,
	/// or a leading space, as in JoinRoom and leaves_room, which read as the end of a sentence.
	/// </summary>
	static Dictionary<V, string[]> texts = new Dictionary<V, string[]>
	{
		{ V.NetArea_Unknow, new string[] { "Unknown", "未知" } },
		{ V.CN_TELECOM, new string[] { "China Telecom", "中国电信" } },
		{ V.CN_UNICOM, new string[] { "China Unicom", "中国联通" } },
		{ V.OtherArea, new string[] { "Other area", "其他地区" } },
		{ V.Add_Animation, new string[] { "Add animation", "添加动画" } },
		{ V.Add_Joint, new string[] { "Add joint", "添加关节" } },
		{ V.AnimEditor, new string[] { "Animation editor", "动画编辑" } },
		{ V.Animations, new string[] { "Animations", "动画" } },
		{ V.At_least_ONE_Buildling_at_left_side, new string[] { "Put at least one building on the left side", "左侧至少要有一个建筑" } },
		{ V.B, new string[] { "B", "蓝" } },
		{ V.Back, new string[] { "Back", "返回" } },
		{ V.Back_to_Main_Menu, new string[] { "Back to the main menu?", "返回主菜单？" } },
		{ V.Cancel, new string[] { "Cancel", "取消" } },
		{ V.Change, new string[] { "Change", "更换" } },
		{ V.ChangeName, new string[] { "Change name", "修改名字" } },
		{ V.ChangeRobot, new string[] { "Change robot", "更换机器人" } },
		{ V.Close, new string[] { "Close", "关闭" } },
		{ V.ConnectedtoHost, new string[] { "Connected to the host", "已连接到主机" } },
		{ V.D, new string[] { "Range", "范围" } },
		{ V.Death, new string[] { "Deaths", "死亡" } },
		{ V.Delete, new string[] { "Delete", "删除" } },
		{ V.DifficultSetup, new string[] { "Difficulty", "难度设置" } },
		{ V.DownloadMap, new string[] { "Downloading map", "正在下载地图" } },
		{ V.DownloadMapOK, new string[] { "Map downloaded", "地图下载完成" } },
		{ V.DownloadRobotOK, new string[] { "Robot downloaded", "机器人下载完成" } },
		{ V.Downloadrobot, new string[] { "Downloading robot", "正在下载机器人" } },
		{ V.Edit_Animation, new string[] { "Edit animations", "编辑动画" } },
		{ V.Edit_physics_part, new string[] { "Edit parts", "编辑部件" } },
		{ V.EnemyDamageRate, new string[] { "Enemy damage rate", "敌人伤害倍率" } },
		{ V.EnemyHealthPoint, new string[] { "Enemy health", "敌人生命值" } },
		{ V.File_Browser, new string[] { "File browser", "文件浏览" } },
		{ V.FootMenu, new string[] { "Foot state", "脚步状态" } },
		{ V.FootMenuDesc, new string[] { "Click to choose\nfrom the list", "点击从列表中选择" } },
		{ V.Foot_Stay, new string[] { "Stay", "站立" } },
		{ V.Foot_Foward, new string[] { "Forward", "前进" } },
		{ V.Foot_Back, new string[] { "Back", "后退" } },
		{ V.Foot_Left, new string[] { "Left", "左移" } },
		{ V.Foot_Right, new string[] { "Right", "右移" } },
		{ V.Foot_Rush, new string[] { "Rush", "冲刺" } },
		{ V.Foot_RushBack, new string[] { "Rush back", "向后冲刺" } },
		{ V.Foot_RushLeft, new string[] { "Rush left", "向左冲刺" } },
		{ V.Foot_RushRight, new string[] { "Rush right", "向右冲刺" } },
		{ V.Foot_Jump, new string[] { "Jump", "跳跃" } },
		{ V.G, new string[] { "G", "绿" } },
		{ V.GameRoom, new string[] { "Game room", "游戏房间" } },
		{ V.Game_Menu, new string[] { "Game menu", "游戏菜单" } },
		{ V.JoinRoom, new string[] { " joined the room", " 加入了房间" } },
		{ V.Key, new string[] { "Key", "按键" } },
		{ V.Kill, new string[] { "Kills", "击杀" } },
		{ V.Language, new string[] { "Language", "语言" } },
		{ V.Language_Desc, new string[] { "Switch between English\nand Chinese", "切换中文与英文" } },
		{ V.Load, new string[] { "Load", "读取" } },
		{ V.Map, new string[] { "Map", "地图" } },
		{ V.Menu, new string[] { "Menu", "菜单" } },
		{ V.MouseLeft, new string[] { "Left mouse button", "鼠标左键" } },
		{ V.MouseMiddle, new string[] { "Middle mouse button", "鼠标中键" } },
		{ V.MouseRight, new string[] { "Right mouse button", "鼠标右键" } },
		{ V.Name, new string[] { "Name", "名字" } },
		{ V.NetArea, new string[] { "Net area", "网络区域" } },
		{ V.Next, new string[] { "Next", "下一步" } },
		{ V.Not_enough_points, new string[] { "Not enough points", "点数不足" } },
		{ V.OK, new string[] { "OK", "确定" } },
		{ V.OpenDirectory, new string[] { "Open", "打开" } },
		{ V.Ping, new string[] { "Ping", "延迟" } },
		{ V.Play, new string[] { "Play", "开始" } },
		{ V.Play_Animation, new string[] { "Play animation", "播放动画" } },
		{ V.Players, new string[] { "Players", "玩家数" } },
		{ V.Points, new string[] { "Points: ", "点数：" } },
		{ V.Press_any_key, new string[] { "Press any key", "请按任意键" } },
		{ V.Quit, new string[] { "Quit", "退出" } },
		{ V.R, new string[] { "R", "红" } },
		{ V.RemoveJoint, new string[] { "Remove joint", "移除关节" } },
		{ V.Rotate, new string[] { "Rotate", "旋转" } },
		{ V.RotateDesc, new string[] { "Hold and drag to turn the view,\nclick to reset it", "按住拖动旋转视角，\n单击复位" } },
		{ V.Save, new string[] { "Save", "保存" } },
		{ V.Score, new string[] { "Score", "得分" } },
		{ V.SetMouseDragParam, new string[] { "Mouse drag setup", "设置鼠标拖动" } },
		{ V.Suicide, new string[] { "Suicide", "自杀" } },
		{ V.SuicideDesc, new string[] { "Destroy your robot\nand be born again", "摧毁自己的机器人\n然后重生" } },
		{ V.Super, new string[] { "Super", "霸体" } },
		{ V.SuperDesc, new string[] { "While this animation plays\nthe robot cannot be cut or stunned", "播放此动画时\n机器人不会被切断或击晕" } },
		{ V.Test_your_design, new string[] { "Test your design", "测试你的设计" } },
		{ V.Turn, new string[] { "Turn", "转向" } },
		{ V.UpDirectory, new string[] { "Up", "上一级" } },
		{ V.Uploadfile, new string[] { "Uploading file", "正在上传文件" } },
		{ V.You_need_this_to_buy_body_parts, new string[] { "You need points\nto buy body parts", "购买身体部件\n需要点数" } },
		{ V.button_to_Play_this_anim_in_game, new string[] { "The key that plays\nthis animation in the game", "游戏中播放\n此动画的按键" } },
		{ V.kills, new string[] { "killed", "击杀了" } },
		{ V.leaves_room, new string[] { " left the room", " 离开了房间" } },
		{ V.level_editor, new string[] { "Level editor", "关卡编辑器" } },
		{ V.level_editor_Desc, new string[] { "Build levels from blocks:\nplant, turn and wire them", "用方块搭建关卡：\n放置、转向、连线" } },
		{ V.multi_game, new string[] { "Multi game", "多人游戏" } },
		{ V.multigame_Desc, new string[] { "Fight other players online:\ncreate a room or join one", "与其他玩家联网对战：\n创建或加入房间" } },
		{ V.noname, new string[] { "No name", "未命名" } },
		{ V.robot_editor, new string[] { "Robot editor", "机器人编辑器" } },
		{ V.robot_editor_Desc, new string[] { "Build your robot from parts\nand give it animations", "用部件组装机器人\n并为它编辑动画" } },
		{ V.single_game, new string[] { "Single game", "单人游戏" } },
		{ V.single_game_Desc, new string[] { "Fight AI robots\non a level of your choice", "在选择的关卡中\n与电脑机器人战斗" } },
		{ V.you_should_delete_some_weapons, new string[] { "You should delete some weapons.", "你需要删除一些武器。" } },
		{ V.Refresh, new string[] { "Refresh", "刷新" } },
		{ V.Block_Stone, new string[] { "Stone block: breaks into pieces", "石块：被打碎成碎片" } },
		{ V.Block_Wall, new string[] { "Wall", "墙" } },
		{ V.Block_Light, new string[] { "Light: its colour comes from three inputs", "灯：颜色由三个输入决定" } },
		{ V.Block_SearchLight, new string[] { "Search light: turns by yaw and pitch", "探照灯：可调水平和俯仰角" } },
		{ V.Block_Color, new string[] { "Colour block: pick its colour", "彩色方块：选择颜色" } },
		{ V.Block_Power, new string[] { "Power: outputs its level", "电源：输出设定的电平" } },
		{ V.Block_Add, new string[] { "Adder: sum of four inputs times their rates", "加法器：四个输入乘以比率之和" } },
		{ V.Block_Gravity, new string[] { "Gravity: its input sets the gravity", "重力：输入决定重力" } },
		{ V.Block_Threshold, new string[] { "Threshold: on while the input passes it", "阈值：输入超过时输出" } },
		{ V.Block_Timer, new string[] { "Timer: turns on and off in turn", "定时器：交替开关" } },
		{ V.Block_Print, new string[] { "Text: shown while powered", "文字：通电时显示" } },
		{ V.Block_Lazer, new string[] { "Laser", "激光" } },
		{ V.Block_Switch, new string[] { "Switch", "开关" } },
		{ V.Block_Button, new string[] { "Button", "按钮" } },
		{ V.Block_JoyStick, new string[] { "Joystick", "摇杆" } },
		{ V.Block_Radar, new string[] { "Radar: counts the robots inside", "雷达：计算范围内的机器人" } },
		{ V.Block_HealthGenerator, new string[] { "Health generator", "生命补给" } },
		{ V.Block_EnergyGenerator, new string[] { "Energy generator", "能量补给" } },
		{ V.Block_Trap, new string[] { "Trap", "陷阱" } },
		{ V.Block_BlueBirth, new string[] { "Blue birth point", "蓝方出生点" } },
		{ V.Block_RedBirth, new string[] { "Red birth point", "红方出生点" } },
		{ V.Block_AIRobot, new string[] { "AI robots", "电脑机器人" } }
	};

	/// <summary>
	/// Created on first use by Instance, then kept for the rest of the run.
	/// </summary>
	static Lang instance;
	/// <summary>
	/// Read once from GameSave's /lang. Changing it here changes what S returns from the next call
	/// on, because S reads it on every call.
	/// </summary>
	public LanguageType type;

	/// <summary>
	/// Builds the single Lang on the first call: it loads GameSave if not yet loaded, moves its
	/// shared cursor to /lang, reads the int and casts it.
	/// </summary>
	public static Lang Instance()
	{
		if (instance == null)
		{
			instance = new Lang();
			// FindNode moves GameSave's cursor to /lang as a side effect, and Read then takes the
			// value under it. Any later reader of GameSave.be must place the cursor itself.
			GameSave.Instance().be.FindNode("/lang");
			int lang;
			// Read<int> unboxes exactly an int, which is what GameSave writes and what BECode
			// reads back for an "Int32" tag; a /lang stored as another type throws
			// InvalidCastException.
			GameSave.Instance().be.Read(out lang);
			// The cast does not check the range: 1 gives Chinese_Simplified, while 5 gives an
			// unnamed value that S cannot index.
			instance.type = (LanguageType)lang;
		}
		return instance;
	}

	/// <summary>
	/// Text of v in the current language: S(V.Back) gives "Back" in English. Every call goes
	/// through Instance, so the first call anywhere triggers reading the settings file.
	/// </summary>
	public static string S(V v)
	{
		// Two lookups: the dictionary entry for v, then the array slot for the language index.
		return texts[v][(int)Instance().type];
	}
}
