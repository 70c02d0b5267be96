using UnityEngine;

/// <summary>
/// A story chapter page on the map screen: its title and the lock shown until the chapter is
/// unlocked.
/// </summary>
public class UIMapChapter : MonoBehaviour
{
	public UILabel lblTitle;
	public GameObject goLock;

	private int chapter;

	/// <summary>
	/// The title is the localized chapter key; the lock shows past the highest unlocked chapter.
	/// </summary>
	public void Initialize(int chapter)
	{
		this.chapter = chapter;
		OnLocalize();
		if (goLock)
			goLock.SetActive(chapter > GameManager.ChapterUnlocked);
	}

	void OnLocalize()
	{
		if (lblTitle && chapter > 0)
			lblTitle.text = Localization.Get(chapter.ToChapterString());
	}
}
