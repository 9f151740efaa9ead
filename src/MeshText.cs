using TMPro;
using UnityEngine;

/// <summary>
/// Keeps a TextMeshPro's characters and a copy of their resting vertices, so a script can move
/// each character from its resting place.
/// </summary>
public class MeshText {
	public int charCount;
	public bool[] validChar;
	public int[] charVertIndex;
	public int[] charMatIndex;
	public TMP_TextInfo textInfo;
	public TMP_MeshInfo[] cachedMeshInfo;

	private TextMeshPro text;

	public void Setup(TextMeshPro textMeshPro) {
		text = textMeshPro;
		text.ForceMeshUpdate();
		textInfo = text.textInfo;
		charCount = textInfo.characterCount;
		validChar = new bool[charCount];
		charVertIndex = new int[charCount];
		charMatIndex = new int[charCount];

		for (int i = 0; i < charCount; i++) {
			TMP_CharacterInfo info = textInfo.characterInfo[i];
			validChar[i] = info.isVisible;
			charVertIndex[i] = info.vertexIndex;
			charMatIndex[i] = info.materialReferenceIndex;
		}

		cachedMeshInfo = textInfo.CopyMeshInfoVertexData();
	}

	/// <summary>
	/// Words are counted from 0 and separated by white space.
	/// </summary>
	public int GetWord(int index) {
		int word = 0;
		for (int i = 1; i <= index; i++) {
			if (char.IsWhiteSpace(textInfo.characterInfo[i - 1].character) && !char.IsWhiteSpace(textInfo.characterInfo[i].character)) {
				word++;
			}
		}
		return word;
	}

	/// <summary>
	/// The middle of the character's resting quad, between its first and third vertex.
	/// </summary>
	public Vector3 CharCenter(int index) {
		Vector3[] vertices = cachedMeshInfo[charMatIndex[index]].vertices;
		int vertex = charVertIndex[index];
		return (vertices[vertex] + vertices[vertex + 2]) / 2;
	}

	public void UpdateGeometry() {
		text.UpdateVertexData();
	}
}
