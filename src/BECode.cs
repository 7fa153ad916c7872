/*
 * A tree of named, typed nodes with a cursor (focusNode), saved as a plain tagged tree:
 * per node its name, its value's type name, the value and its child count, then its children.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

namespace BECodeLib
{
	public class BECode
	{
		public class Node
		{
			/// <summary>
			/// Keyed by Type.Name only, so two registered types with the same short name share one
			/// slot and the last registration wins.
			/// </summary>
			static Dictionary<string, Type> customTypes = new Dictionary<string, Type>();

			internal string name;
			internal object obj;
			internal Node parent;
			internal List<Node> sons = new List<Node>();

			public static void AddCustomType(Type type)
			{
				customTypes[type.Name] = type;
			}

			public void SetObj<T>(T value)
			{
				obj = value;
			}

			internal void Write(BinaryWriter w)
			{
				Type type = obj.GetType();
				w.Write(name);
				w.Write(type.Name);
				// Any type outside the primitives listed must be registered, byte[] included,
				// since the registration check comes before its branch.
				if (obj is float) w.Write((float)obj);
				else if (obj is byte) w.Write((byte)obj);
				else if (obj is ushort) w.Write((ushort)obj);
				else if (obj is int) w.Write((int)obj);
				else if (obj is bool) w.Write((bool)obj);
				else if (obj is string) w.Write((string)obj);
				else if (!customTypes.ContainsKey(type.Name)) throw new NotSupportedException("BECode: type not registered: " + type);
				else if (obj is byte[])
				{
					w.Write(((byte[])obj).Length);
					w.Write((byte[])obj);
				}
				else
				{
					// A custom value is written as every public instance field cast to float, in
					// GetFields order, so all its fields must be float: a registered
					// Vector3(1,2,3) writes three floats.
					foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
						w.Write((float)f.GetValue(obj));
				}
				w.Write(sons.Count);
				foreach (Node son in sons)
					son.Write(w);
			}

			internal static Node Read(BinaryReader r, Node parent)
			{
				Node n = new Node();
				n.parent = parent;
				n.name = r.ReadString();
				string tag = r.ReadString();
				switch (tag)
				{
				case "Single": n.obj = r.ReadSingle(); break;
				case "Byte": n.obj = r.ReadByte(); break;
				case "UInt16": n.obj = r.ReadUInt16(); break;
				case "Int32": n.obj = r.ReadInt32(); break;
				case "Boolean": n.obj = r.ReadBoolean(); break;
				case "String": n.obj = r.ReadString(); break;
				case "Byte[]": n.obj = r.ReadBytes(r.ReadInt32()); break;
				default:
					Type type;
					if (!customTypes.TryGetValue(tag, out type))
						throw new NotSupportedException("BECode: type not registered: " + tag);
					// The type needs a parameterless constructor; its fields are filled in the
					// same GetFields order that Write used.
					n.obj = Activator.CreateInstance(type);
					foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
						f.SetValue(n.obj, r.ReadSingle());
					break;
				}
				int count = r.ReadInt32();
				for (int i = 0; i < count; i++)
					n.sons.Add(Read(r, n));
				return n;
			}
		}

		public Node focusNode;
		Node root;

		/// <summary>
		/// The first node added becomes root and focus; later ones are appended under focusNode
		/// without moving it, so nesting needs GetLastSon. Example: AddNode("root"), then
		/// AddNode("name"), makes name a child of root.
		/// </summary>
		public void AddNode<T>(string name, T value)
		{
			Node n = new Node();
			n.name = name;
			n.obj = value;
			n.parent = focusNode;
			if (root == null)
				root = focusNode = n;
			else
				focusNode.sons.Add(n);
		}

		public void GetLastSon()
		{
			// Throws ArgumentOutOfRangeException when the focused node has no children.
			focusNode = focusNode.sons[focusNode.sons.Count - 1];
		}

		/// <summary>
		/// Moves the cursor to the first child of that name; on null the cursor stays, so callers
		/// pair only a found son with ToParent.
		/// </summary>
		public Node GetSon(string name)
		{
			foreach (Node son in focusNode.sons)
			{
				if (son.name == name)
					return focusNode = son;
			}
			return null;
		}

		public Node GetSon(int index)
		{
			if (index < 0 || index >= focusNode.sons.Count)
				return null;
			return focusNode = focusNode.sons[index];
		}

		public int GetSonNum()
		{
			return focusNode.sons.Count;
		}

		public string GetName()
		{
			return focusNode.name;
		}

		public void ToParent()
		{
			// At the root the cursor stays put.
			if (focusNode.parent != null)
				focusNode = focusNode.parent;
		}

		// Goes to the nearest node of that name: the focused one or an ancestor.
		public void ToParent(string name)
		{
			Node n = focusNode;
			while (n != null && n.name != name)
				n = n.parent;
			if (n != null)
				focusNode = n;
		}

		// "/a/b": a path of names from the root.
		public Node FindNode(string path)
		{
			Node n = root;
			// Names start below the root: "/lang" finds a child of root, and "/" returns root
			// itself. A miss leaves the cursor unchanged.
			foreach (string name in path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				n = n.sons.Find(delegate(Node s) { return s.name == name; });
				if (n == null)
					return null;
			}
			return focusNode = n;
		}

		public void Read<T>(out T value)
		{
			// Unboxes, so T must be exactly the stored type: an int node read as float throws
			// InvalidCastException.
			value = (T)focusNode.obj;
		}

		public void Save(string path, bool b)
		{
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
				root.Write(w);
		}

		public void Load(string path, bool b)
		{
			Load(File.ReadAllBytes(path));
		}

		public void Load(byte[] bytes)
		{
			// Replaces the whole tree and puts the cursor on the new root.
			using (BinaryReader r = new BinaryReader(new MemoryStream(bytes)))
				root = focusNode = Node.Read(r, null);
		}
	}
}
