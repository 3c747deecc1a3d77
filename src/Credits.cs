using UnityEngine;

/// <summary>
/// The scrolling credits: the content moves up from where it starts until it has gone
/// scrollLength, then stops and tells its end listeners.
/// </summary>
public class Credits : MonoBehaviour {

	public delegate void CreditsEndListener(Credits c);

	public event CreditsEndListener endListeners;

	[Tooltip("The scrolled content; the credits' own transform when unset")]
	public Transform content;
	[Tooltip("Scroll speed, in units a second")]
	public float speed = 100f;
	[Tooltip("How far the content scrolls before the credits end")]
	public float scrollLength = 1500f;

	private static Credits s_instance;

	private Vector3 startPosition;
	private bool bIsScrolling;

	/// <summary>
	/// The newest credits.
	/// </summary>
	public static Credits getInstance()
	{
		return s_instance;
	}

	void Awake()
	{
		s_instance = this;
		if (content == null)
		{
			content = transform;
		}
	}

	void Start()
	{
		// Taken here, after the panel has placed the credits.
		startPosition = content.localPosition;
		beginCredits();
	}

	void Update()
	{
		if (!bIsScrolling)
		{
			return;
		}

		content.localPosition = content.localPosition + new Vector3(0, speed * Time.deltaTime, 0);
		if (content.localPosition.y - startPosition.y >= scrollLength)
		{
			bIsScrolling = false;
			if (endListeners != null)
			{
				endListeners(this);
			}
		}
	}

	/// <summary>
	/// Puts the content back at its start and stops it.
	/// </summary>
	public void ResetStartStatus()
	{
		bIsScrolling = false;
		content.localPosition = startPosition;
	}

	public void beginCredits()
	{
		bIsScrolling = true;
	}
}
