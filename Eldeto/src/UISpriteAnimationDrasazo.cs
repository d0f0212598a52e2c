/*
 * Animates the sibling UISprite by stepping through atlas sprite names that match a prefix, in
 * sorted order. Update moves one frame each time the accumulated time passes 1/fps. Unless
 * looping, it stops after TimesToStop full cycles and then destroys or hides the object. Enabling
 * the object runs Reset, which rebuilds the list and restarts the animation.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UISprite))]
[AddComponentMenu("NGUI/UI/Sprite Animation Drasazo")]
[ExecuteInEditMode]
public class UISpriteAnimationDrasazo : MonoBehaviour
{
	[SerializeField,HideInInspector] bool mLoop;
	/// <summary>
	/// Not serialized; it is rebuilt from the atlas in Start, Reset and when the prefix changes.
	/// </summary>
	private List<string> mSpriteNames = new List<string>();

    public List<string> SpriteNames {
        get{ return mSpriteNames; }
    }
	[SerializeField,HideInInspector] int mTimesToStop=1;
	[HideInInspector] [SerializeField]
    bool mDoneHide = true;
    /// <summary>
    /// When set, removal takes precedence over hiding at the end of playback.
    /// </summary>
    [SerializeField, HideInInspector]
    bool mDoneRemove = false;

    public int TimesToStop {
        get{ return mTimesToStop; }
        set{ mTimesToStop = value; }
    }

    public bool DoneHide {
        get{ return mDoneHide; }
        set{ mDoneHide = value; }
    }

    public bool DoneRemove {
        get { return mDoneRemove; }
        set { mDoneRemove = value; }
    }
    public AnimStopOnPlayTimes StopOnPlayTimes;
	private UISprite mSprite;
	private float mDelta = 0f;
	[SerializeField,HideInInspector] int mFPS = 5;
	[SerializeField,HideInInspector] string mPrefix = "";
	private bool mActive = true;
	private int mIndex = 0 ;
	private int mTimes = 0;

	public int frames { get { return mSpriteNames.Count; } }

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }

	public string namePrefix
	{
		get
		{
			return mPrefix;
		}
		set
		{
			// Rebuilds only when the prefix actually changes.
			if (mPrefix != value)
			{
				mPrefix = value;
				RebuildSpriteList();
			}
		}
	}
	public bool loop {
        get { return mLoop; }
        set { mLoop = value; }
    }

    public bool isPlaying {
        get { return mActive; }
    }

    void Start()
    {
        RebuildSpriteList();
    }

	void Update ()
	{
        // Needs at least two frames, play mode and a positive frame rate; with a single frame,
        // nothing advances.
        if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0f)
        {
	        mDelta += Time.deltaTime;
	        // At 5 fps the rate is 0.2, so a frame changes once more than 0.2 seconds have
	        // accumulated.
	        float rate = 1f / mFPS;
	        if (rate < mDelta)
	        {
		        // An index past the end means one full cycle has finished.
		        if (mIndex >= mSpriteNames.Count)
		        {
					mIndex = 0;
					mTimes++;
					// With TimesToStop 1 and loop off, the first completed cycle makes mTimes 1
					// and stops playback.
					mActive = loop || mTimes < TimesToStop;

			        if (mActive) {
                        mDelta = 0f;
			        }
			        else {
                        if(mDoneRemove) {
                            DestroyImmediate(gameObject);
                        } else
				        if (mDoneHide) {
                            gameObject.SetActive(false); 
                        }
                        return;
			        }
		        }
                if (mActive) {
			        mSprite.spriteName = mSpriteNames[mIndex];
			        mSprite.MakePixelPerfect();
                }
		        // Subtracts one frame's time rather than zeroing, so leftover time carries over;
		        // at most one frame advances per Update.
		        mDelta = rate > 0f ? mDelta - rate : 0f;
		        ++mIndex;
	        }
        }
	}

	void RebuildSpriteList () {
		if (mSprite == null)
			mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();

		if (mSprite != null && mSprite.atlas != null)
		{
			List<UISpriteData> sprites = mSprite.atlas.spriteList;

			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UISpriteData sprite = sprites[i];

				if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
				{
					mSpriteNames.Add(sprite.name);
				}
			}
			// The default string sort is not numeric, so "frame_10" comes before "frame_2".
			mSpriteNames.Sort();
		}
	}

    void OnEnable()
	{
		// Re-enabling a hidden animation starts it again from the first frame.
		Reset();
	}
	
	/// <summary>
	/// Restart the animation.
	/// </summary>
	
	public void Reset ()
	{
		RebuildSpriteList();
		mActive = true;
		mIndex = 0;
		mTimes = 0;
		
		// Shows the first frame immediately instead of waiting for the first interval.
		if (mSprite != null && mSpriteNames.Count > 0)
		{
			mSprite.spriteName = mSpriteNames[mIndex];
			mSprite.MakePixelPerfect();
		}
	}
}
