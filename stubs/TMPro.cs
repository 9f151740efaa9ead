// Stand-in for TextMeshPro: the text, its size, and a plain layout of one quad per visible
// character in a row (each character advances half the font size). Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro {
	/// <summary>A 3D text; ForceMeshUpdate lays it out into textInfo, centred.</summary>
	public class TextMeshPro : MonoBehaviour {
		public string text = "";
		public float fontSize = 36;
		private TMP_TextInfo info;

		private float Advance { get { return fontSize * 0.5f; } }

		/// <summary>The width of the whole text in the same metric as the layout.</summary>
		public float preferredWidth { get { return (text ?? "").Length * Advance; } }

		public TMP_TextInfo textInfo { get {
			if (info == null || info.owner != this) {
				info = new TMP_TextInfo { owner = this };
			}
			return info;
		} }

		/// <summary>A quad per visible character, from bottom-left clockwise.</summary>
		public void ForceMeshUpdate() {
			string s = text ?? "";
			float left = -preferredWidth * 0.5f, half = fontSize * 0.5f;
			TMP_TextInfo t = textInfo;
			t.characterCount = s.Length;
			t.characterInfo = new TMP_CharacterInfo[s.Length];
			List<Vector3> vertices = new List<Vector3>();
			for (int i = 0; i < s.Length; i++) {
				bool visible = !char.IsWhiteSpace(s[i]);
				t.characterInfo[i] = new TMP_CharacterInfo { character = s[i], isVisible = visible, vertexIndex = vertices.Count };
				if (visible) {
					float x = left + i * Advance;
					vertices.Add(new Vector3(x, -half, 0));
					vertices.Add(new Vector3(x, half, 0));
					vertices.Add(new Vector3(x + Advance, half, 0));
					vertices.Add(new Vector3(x + Advance, -half, 0));
				}
			}
			t.meshInfo = new[] { new TMP_MeshInfo { vertices = vertices.ToArray() } };
		}

		/// <summary>Would hand the changed vertices to the mesh; nothing is drawn here.</summary>
		public void UpdateVertexData() { }
	}

	/// <summary>The laid-out characters and their mesh.</summary>
	public class TMP_TextInfo {
		internal TextMeshPro owner;
		public int characterCount;
		public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
		public TMP_MeshInfo[] meshInfo = { new TMP_MeshInfo { vertices = new Vector3[0] } };

		/// <summary>A copy of meshInfo with copies of its vertex arrays.</summary>
		public TMP_MeshInfo[] CopyMeshInfoVertexData() {
			TMP_MeshInfo[] copy = new TMP_MeshInfo[meshInfo.Length];
			for (int i = 0; i < copy.Length; i++) {
				copy[i].vertices = (Vector3[])meshInfo[i].vertices.Clone();
			}
			return copy;
		}
	}

	/// <summary>One character; white space is not visible.</summary>
	public struct TMP_CharacterInfo {
		public char character;
		public bool isVisible;
		public int vertexIndex;
		public int materialReferenceIndex;
	}

	/// <summary>The vertices of one material's mesh.</summary>
	public struct TMP_MeshInfo {
		public Vector3[] vertices;
	}

	/// <summary>The old text box component; it holds nothing here.</summary>
	public class TextContainer : Component { }
}
