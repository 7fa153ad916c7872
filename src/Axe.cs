using UnityEngine;

/// <summary>
/// 过度类，直接继承MeleeObj
/// </summary>
public class Axe : MeleeObj
{

}
