using UnityEngine;
/// <summary>
/// The blade of a TrapBlock.
/// </summary>
public class Blade : MonoBehaviour
{
	//strikes: plays its animation and sound where it has them
	public void Damage()
	{
		if (animation)
		{
			animation.Play();
		}
		if (audio)
		{
			audio.Play();
		}
	}
}
