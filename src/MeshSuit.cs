using UnityEngine;

//a suit of meshes and textures (MeshSuit/<name>.besharp); nothing loads one yet
public class MeshSuit {
}
