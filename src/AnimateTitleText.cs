/*
 * Wobbles each visible character of a TextMeshPro title every frame. Characters bob up or down by
 * word parity and tilt slightly around their displaced centre, and the W key swaps which words go
 * up. Start binds the MeshText helper to the text. Each frame GeoUpdate rebuilds the four vertices
 * of every valid character from the cached mesh, so offsets never pile up, then pushes the
 * geometry.
 */
using TMPro;
using UnityEngine;

public class AnimateTitleText : MonoBehaviour
{
	public TextMeshPro textMeshPro;
	private MeshText meshText = new MeshText();

	public float moving;

	private bool evenWordsUp;

	private void Start()
	{
		meshText.Setup(textMeshPro);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.W)) {
			evenWordsUp = !evenWordsUp;
		}

		GeoUpdate();
	}

	private void GeoUpdate()
	{
		for (int i = 0; i < meshText.charCount; i++)
		{
			if (meshText.validChar[i])
			{
				int charIdx = meshText.charVertIndex[i];
				int word = meshText.GetWord(i);

				// Example: word 2 with evenWordsUp false compares 0 with 1, so that word moves
				// down while its neighbours move up.
				bool movesUp = word % 2 == (evenWordsUp ? 0 : 1);

				Vector3 offset = meshText.CharCenter(i) + (movesUp ? Vector3.up : Vector3.down) * Mathf.Sin(Time.realtimeSinceStartup * 8) * moving;
				Quaternion quat = Quaternion.AngleAxis(Mathf.Sin(Time.realtimeSinceStartup * 12)* (movesUp ? 1 : -1) * 1.2f, Vector3.forward);

				Vector3 map = offset - meshText.CharCenter(i);

				int material = meshText.charMatIndex[i];
				Vector3[] Vert = meshText.textInfo.meshInfo[material].vertices;

				for (int j = charIdx; j < charIdx + 4; j++)
				{
					Vert[j] = meshText.cachedMeshInfo[material].vertices[j] + map;
					Vert[j] = quat * (Vert[j] - offset) + offset;
				}
			}
		}

		meshText.UpdateGeometry();
	}
}
