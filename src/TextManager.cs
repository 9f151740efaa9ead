using UnityEngine;

/// <summary>
/// Counts up with AddInt and down with RemoveInt; text shows once the count reaches `needed` and
/// hides again below it.
/// </summary>
public class TextManager : MonoBehaviour {
	public int needed;
	public GameObject text;

	int count;

	public void AddInt() {
		count++;
		if (count >= needed) {
			text.SetActive(true);
		}
	}

	public void RemoveInt() {
		count--;
		if (count < needed) {
			text.SetActive(false);
		}
	}
}
