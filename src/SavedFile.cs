/*
 * Hands the bytes of an assigned TextAsset to a BECode's Load.
 */
using UnityEngine;

public class SavedFile : MonoBehaviour
{
    public TextAsset file;

    public void ReadBytes(BECodeLib.BECode be)
    {
        be.Load(file.bytes);
    }
}
