/*
 * Drives a compass and minimap overlay from a tracked object. Each frame, Update compares the
 * object's rotation and position with the values last seen. Only when one has changed does it turn
 * the north needle and heading indicators, or move the pointer on both the compass and the map.
 * Every angle carries a fixed 45-degree offset between world yaw and the minimap. RotateToNorth
 * turns the object itself to the stored north yaw and zeroes the indicators.
 */
using UnityEngine;

public class Compass : MonoBehaviour {
    [SerializeField]
    private Vector3 mNorthDirection;
    [SerializeField]
    private Transform mNavObject;
    [SerializeField]
    private Transform mNorthIndicator;
	[SerializeField]
	private RectTransform mNavIndicator;
    [SerializeField]
    private RectTransform mMapIndicator;

    /// <summary>
    /// Last seen rotation and position. They start at zero, so an object that begins at zero
    /// rotation or at the origin triggers no update until it changes.
    /// </summary>
    private Vector3 mLastNavObjectRotation;
    private Vector3 mLastNavObjectPosition;

    /// <summary>
    /// Fixed offset in degrees between world yaw and the minimap, added or subtracted in each angle
    /// below.
    /// </summary>
    private const short MINIMAP_ANGLE = 45;
    [SerializeField]
    public float mPointerLimitTop = 75;
    [SerializeField]
	public float mPointerLimitLeft = -75;
    [SerializeField]
    public float mPointerLimitRight = 75;
    [SerializeField]
	public float mPointerLimitBottom = -75;

	private void Update() {
        // Check if rotated
		if ( mLastNavObjectRotation != mNavObject.localEulerAngles ) {
			ChangeNorthIndicator();
			ChangeNavDirection();
            mLastNavObjectRotation = mNavObject.localEulerAngles;
		}

        // Check if moved
		if( mLastNavObjectPosition != mNavObject.position ) {
			SetPointerPosition( mNavObject.position.x, mNavObject.position.z );
            mLastNavObjectPosition = mNavObject.position;
		}
	}

	public void RotateToNorth() {
        // Rotate Model
		mNavObject.localEulerAngles = new Vector3(
			mNavObject.localEulerAngles.x,
			mNorthDirection.y - MINIMAP_ANGLE,
			mNavObject.localEulerAngles.z
		);

        // Rearrange compass indicators
        mNorthIndicator.transform.localEulerAngles = new Vector3( 0, 0, 0 );

        mNavIndicator.localEulerAngles = mMapIndicator.transform.localEulerAngles = new Vector3( 0, 0, 0 );
    }

	private void ChangeNorthIndicator() {
		// Example: an object at yaw 90 gives a needle z of 135. The y of mNorthDirection is left
		// as set in the Inspector and is the yaw RotateToNorth aims at.
		mNorthDirection.z = mNavObject.localEulerAngles.y + MINIMAP_ANGLE;
		mNorthIndicator.localEulerAngles = mNorthDirection;
	}

    private void ChangeNavDirection () {
        // Uses world yaw, negated and offset, on z of both indicators; yaw 90 gives z -135.
        mNavIndicator.transform.localEulerAngles = mMapIndicator.transform.localEulerAngles = new Vector3( 0, 0, -( mNavObject.eulerAngles.y + MINIMAP_ANGLE ) );
	}

	private void SetPointerPosition( float _xPos, float _yPos ) {
		// World x and z are divided by 14 and clamped to the limits: x 700, z 140 gives (50, 10),
		// while x 2100 would clamp to 75.
		float xClamped = Mathf.Clamp( _xPos / 14, mPointerLimitLeft, mPointerLimitRight );
		float yClamped = Mathf.Clamp( _yPos / 14, mPointerLimitBottom, mPointerLimitTop );

        // (50, 10) turned by -45 degrees becomes (42, -28) after RotatePoint truncates. The map
        // pointer then sits at 2.27 times that, (95.34, -63.56).
        mNavIndicator.anchoredPosition = RotatePoint( new Vector2( xClamped, yClamped ), Vector2.zero, -MINIMAP_ANGLE );
        mMapIndicator.anchoredPosition = mNavIndicator.anchoredPosition * 2.27f;
	}

    private Vector2 RotatePoint( Vector2 _pointToRotate, Vector2 _center, float _degreesAngle ) {
        float angle = _degreesAngle * Mathf.Deg2Rad;
        float cosTheta = Mathf.Cos( angle );
        float sinTheta = Mathf.Sin( angle );

        // Standard 2D rotation about _center. The int casts truncate toward zero, so -28.28
        // becomes -28.
        int x = (int)( cosTheta * ( _pointToRotate.x - _center.x ) - sinTheta * ( _pointToRotate.y - _center.y ) + _center.x);
        int y = (int)( sinTheta * ( _pointToRotate.x - _center.x ) + cosTheta * ( _pointToRotate.y - _center.y ) + _center.y);

        return new Vector2( x, y );
    }
}
