/*
 * Lists a robot's animations and weapons in a scrollable window, with a button on each row that
 * plays the animation or fires the weapon. SetRobot must run first: it enables the window, builds
 * the title from the file's short name, copies the AnimSet's animations and collects every Weapon
 * in the body's hierarchy.
 */
using UnityEngine;
using System.Collections.Generic;

public class RobotAnimsUI : MonoBehaviour
{
    List<TimeAnim> anims;
    List<Weapon> weapons;

    public GUISkin skin;
    public Rect windowRect = new Rect(758, 199, 250, 300);
    public Texture2D animTex;
    public Texture2D weaponTex;
    public Texture2D superTex;
    Vector2 scrollPosition = Vector2.zero;

    public Rect[] rects = new Rect[4];

    string robotName;

    void Start()
    {
        rects[0] = new Rect(13, 30, 230, 262);
        rects[1] = new Rect(0, 36+1, 34, 34);
        rects[2] = new Rect(35, 36+1, 136, 34);
        rects[3] = new Rect(140, 36+1, 73, 34);
    }

    public void SetRobot(GameObject body, string filename)
    {
        enabled = true;
        robotName = MD5Helper.Instance().GetShortName(filename);
        // Keeps only the file name, dropping any folders.
        robotName = System.IO.Path.GetFileName(robotName);

        AnimSet set = body.GetComponent<AnimSet>();
        anims = new List<TimeAnim>();
        foreach (TimeAnim anim in set.timeAnims)
        {
            anims.Add(anim);
        }

        weapons = new List<Weapon>();
        AddWeapon( body.transform );
    }

    /// <summary>
    /// Depth-first walk that includes ts itself, so a Weapon on the body root is listed too.
    /// </summary>
    void AddWeapon( Transform ts )
    {
        Weapon weapon = ts.GetComponent<Weapon>();
        if( weapon )
        {
            weapons.Add(weapon);
        }
        for (int i = 0; i < ts.childCount; ++i)
        {
            Transform son = ts.GetChild(i);
            AddWeapon(son);
        }
    }

    void OnGUI()
    {
        GUIHelper.SetMatrix(skin);
        windowRect = GUI.Window(10, windowRect, WindowFunction, robotName);
    }
    
    void WindowFunction(int windowID)
    {
        // Row height is rects[1].yMin, which is 37, so 3 animations and 2 weapons give a content
        // height of 185.
        scrollPosition = GUI.BeginScrollView(rects[0], scrollPosition, new Rect(0, 0, 200, (weapons.Count + anims.Count) * rects[1].yMin));

        // Animation rows come first, at y = 37 * i; super animations get their own icon.
        for (int i=0; i<anims.Count; ++i)
        {
            if( anims[i].boolSuper )
            {
                GUI.DrawTexture(new Rect(rects[1].xMin, rects[1].yMin * i, rects[1].width, rects[1].height), superTex);
            }
            else
            {
                GUI.DrawTexture(new Rect(rects[1].xMin, rects[1].yMin * i, rects[1].width, rects[1].height), animTex);
            }
            GUI.Label(new Rect(rects[2].xMin, rects[2].yMin * i, rects[2].width, rects[2].height), anims[i].name);
            // The button label is the bound key; the tooltip text is fixed.
            if( GUI.Button(new Rect(rects[3].xMin, rects[3].yMin * i, rects[3].width, rects[3].height), new GUIContent(anims[i].keyCode.ToString(), "Click button to play")) )
            {
                anims[i].Play();
            }
        }
        // Weapon rows continue after the animations, so with 3 animations the first weapon sits at
        // y = 111.
        for( int i=0; i<weapons.Count; ++i )
        {
            GUI.DrawTexture(new Rect(rects[1].xMin, rects[1].yMin * (i+anims.Count), rects[1].width, rects[1].height), weaponTex);
            GUI.Label(new Rect(rects[2].xMin, rects[2].yMin * (i+anims.Count), rects[2].width, rects[2].height), weapons[i].name);
            if( GUI.Button(new Rect(rects[3].xMin, rects[3].yMin* (i+anims.Count), rects[3].width, rects[3].height), new GUIContent(weapons[i].keyCode.ToString(), "Click button to shoot")) )
            {
                weapons[i].Fire();
            }
        }
        GUI.EndScrollView();

        GUI.DragWindow();
    }
}
