//Kinds of GameObj; the attacker kinds come after Body (GameObj.OnCollisionEnter lets the greater kind call OnCollide)
public enum GameObjType { Body, Melee, Bullet }
