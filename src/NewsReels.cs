/*
 * Scrolling news ticker. Stories sit in a SortedList whose comparer keeps insertion order, and
 * that order is the rotation order. Display elements come from pools of inactive objects and are
 * queued in screen order, each story element followed by a bracket. Update slides the row left one
 * pixel per step; when the leftmost element has fully left, it is refilled with the front story
 * and moved to the right end. Filler stories keep at least two stories in the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class NewsReels : MonoBehaviour {
	//-----Statics/Consts
	public static NewsReels Instance;

	[Tooltip("pixelsPerSecond")]
	public float speed;
	public LanguageSource locSource;

	//-----Properties
	private NewsReels_TextElem firstMono {
		// Front of the visible queue: the leftmost element, which scrolls off next.
		get {
			return activeMono.Peek();
		}
	}

	/// <summary>
	/// Keyed by each story's random id; list order is the rotation order.
	/// </summary>
	SortedList<int, NewsReels_Data> stories;

	//-----Private Data
	Queue<NewsReels_TextElem> activeMono;
	/// <summary>
	/// Ids of filler stories, kept as a stack so the newest filler is removed first.
	/// </summary>
	Stack<int> fillerStories;

	HorizontalLayoutGroup layoutRef;
	RectTransform rectRef;

	public NewsReels_TextElem[] textStories;
	public NewsReels_TextElem[] pinpointStories;
	public NewsReels_TextElem[] brackets;

	/// <summary>
	/// Seconds since the last one-pixel step.
	/// </summary>
	float counter;

	//-----MonoBehaviour Methods
	// Use this for initialization
	public void Init() {
		Instance = this;

		// A second Init (the city set up again for a new year) gives the shown elements back to
		// their pools first.
		if ( activeMono != null )
			foreach ( NewsReels_TextElem mono in activeMono )
				mono.gameObject.SetActive( false );

		// The comparer never reports "greater", so each new key goes to the end of the list;
		// Update moves the shown story to the back.
		stories = new SortedList<int, NewsReels_Data>( new NewAtEnd() );
		fillerStories = new Stack<int>();

		activeMono = new Queue<NewsReels_TextElem>();

		AddFillerStory();

		// Each of the two story elements is filled from one of the two fillers, in order.
		AddMonoStory( GetAvailable( textStories ), stories.Values[ 0 ] );

		AddFillerStory();

		AddMonoStory( GetAvailable( textStories ), stories.Values[ 1 ] );

		layoutRef = GetComponent<HorizontalLayoutGroup>();
		rectRef = GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void Update() {
		counter += Time.deltaTime;
		// Example: speed 50 gives a step every 0.02 s. Resetting counter to zero drops any
		// remainder, and speed 0 makes the threshold infinite, so the row never moves.
		if ( counter >= 1 / speed ) {
			layoutRef.padding.left -= 1;

			counter = 0.0f;
			// Once the row has moved further than the first element's text width, that element has
			// left the left edge.
			if ( -layoutRef.padding.left > firstMono.textRef.rectTransform.rect.width ) {
				NewsReels_TextElem mono = activeMono.Dequeue();

				if ( !mono.isBracket ) {
					// The element takes the story at the front of the list, and that story moves
					// to the back. ref lets a swapped element, with or without a button, be the
					// one queued.
					ReuseMonoStory( ref mono, stories.Values[ 0 ] );

					KeyValuePair<int, NewsReels_Data> temp = new KeyValuePair<int, NewsReels_Data>( stories.Keys[ 0 ], stories.Values[ 0 ] );
					stories.RemoveAt( 0 );
					stories.Add( temp.Key, temp.Value );
				}

				activeMono.Enqueue( mono );
				mono.transform.SetAsLastSibling();
				// Moving the first element to the end shifts the rest left by its width, so the
				// padding returns to zero.
				layoutRef.padding.left = 0;
			}

			// Applies the padding and sibling changes to the layout within this frame.
			LayoutRebuilder.ForceRebuildLayoutImmediate( rectRef );
		}
	}

	void AddFillerStory() {
		// Term names count up from the stack size, so the first filler is news_text_part1 and the
		// second news_text_part2.
		fillerStories.Push( AddStory( "news_text_part" + ( fillerStories.Count + 1 ) ) );
	}

	void RemoveFillerStory() {
		if ( fillerStories.Count == 0 )
			return;

		RemoveStory( fillerStories.Pop() );
	}

	/// <summary>
	/// Returns the new story's id for later RemoveStory calls, or -1 if that id is already a key.
	/// Above two stories one filler is dropped, so fillers only pad a short list.
	/// </summary>
	public int AddStory( string _text, Transform _location = null ) {
		NewsReels_Data temp = new NewsReels_Data( _text, _location );

		if ( stories.ContainsKey( temp.GetInstanceID() ) ) {
			Debug.LogError( "This should not happen...! " + temp.GetInstanceID() );
			return -1;
		}

		stories.Add( temp.GetInstanceID(), temp );

		if ( stories.Count > 2 )
			RemoveFillerStory();

		return temp.GetInstanceID();
	}

	public void RemoveStory( int _instanceId ) {
		// The comparer keeps only the insertion order, so its binary search (ContainsKey, Remove)
		// misses most keys; the key is looked for one by one.
		int index = new List<int>( stories.Keys ).IndexOf( _instanceId );
		if ( index >= 0 )
			stories.RemoveAt( index );

		// Keeps at least two stories, which Init and Update index.
		if ( stories.Count < 2 )
			AddFillerStory();
	}

	void AddMonoStory( NewsReels_TextElem _mono, NewsReels_Data _data ) {
		activeMono.Enqueue( _mono );

		_mono.gameObject.SetActive( true );
		_mono.transform.SetAsLastSibling();

		ReuseMonoStory( ref _mono, _data );

		// A bracket from its own pool follows every story element, both in the queue and in the
		// row.
		NewsReels_TextElem bracket = GetAvailable( brackets );

		activeMono.Enqueue( bracket );

		bracket.gameObject.SetActive( true );
		bracket.transform.SetAsLastSibling();

	}

	void ReuseMonoStory( ref NewsReels_TextElem _mono, NewsReels_Data _data ) {
		// A story with a location needs an element with a button, so a plain element is returned
		// to its pool by deactivating it and a pinpoint element takes its place. A story without a
		// location swaps a button element the other way.
		if ( _data.location != null ) {
			if ( _mono.btnRef == null ) {
				_mono.gameObject.SetActive( false );
				_mono = GetAvailable( pinpointStories );
				_mono.gameObject.SetActive( true );
			}

			// Old listeners go first, so a click only goes to this story's location.
			_mono.btnRef.onClick.RemoveAllListeners();
			_mono.btnRef.onClick.AddListener( () => { GoToAction.Instance.LookAt( _data.location, true ); } );
		} else if ( _mono.btnRef != null ) {
			_mono.gameObject.SetActive( false );
			_mono = GetAvailable( textStories );
			_mono.gameObject.SetActive( true );
		}

		// The story text is a localization term, which the Localize component resolves.
		_mono.locRef.SetTerm( _data.text );
	}

	NewsReels_TextElem GetAvailable( NewsReels_TextElem[] _array ) {
		for ( int i = 0; i < _array.Length; i++ ) {
			// An element counts as free while its GameObject is inactive. The first free one is
			// returned, or null if all are in use.
			if ( !_array[ i ].gameObject.activeSelf ) {
				return _array[ i ];
			}
		}

		Debug.LogWarning( "Returning null object" );
		return null;
	}

	void OnDestroy() {
		Instance = null;
	}
}

class NewsReels_Data {
	public static HashSet<int> idHash;
	readonly int id;

	public readonly string text;
	public readonly Transform location;

	public NewsReels_Data( string _text, Transform _location = null ) {
		if ( idHash == null )
			idHash = new HashSet<int>();

		int outId;
		do {
			// The int overload of Random.Range excludes the max, so ids run from int.MinValue to
			// int.MaxValue - 1. The loop draws again for any id already in idHash.
			outId = Random.Range( int.MinValue, int.MaxValue );
		} while ( idHash.Contains( outId ) );

		id = outId;

		text = _text;
		location = _location;
	}

	public int GetInstanceID() {
		return id;
	}

	~NewsReels_Data() {
		idHash.Remove( id );
	}
}

class NewAtEnd : Comparer<int> {
	/// <summary>
	/// Not symmetric: for different keys, Compare(a, b) and Compare(b, a) both return -1.
	/// </summary>
	public override int Compare( int x, int y ) {
		if ( x == y )
			return 0;
		return -1;
	}
}
