/*
 * Moves this transform, whose first child holds the camera, over the map: instantly, from a
 * minimap click, or with a short eased slide. Update stays disabled except during a slide, which
 * LookAt with a transition starts and which switches itself off after TRANSITION_TIME.
 */
using UnityEngine;

public class GoToAction : MonoBehaviour
{
    public static GoToAction Instance;
    private Camera cameraRef;
	
	private const float TRANSITION_TIME = 0.5f;
	private const float MAP_LIMIT = 800f;
	
	private Vector3 fromPos;
	private Vector3 toPos;
	
	private float timer;
	
	private void Awake ()
	{
		Instance = this;
		enabled = false;
		cameraRef = transform.GetChild(0).GetComponent<Camera>();
	}
	
	private void Update ()
	{
		timer += Time.deltaTime;
		// Squaring eases in: at 0.25 s the rig is a quarter of the way there. Lerp clamps t, so
		// the last frame lands on toPos.
		transform.position = Vector3.Lerp(fromPos, toPos, Mathf.Pow(timer / TRANSITION_TIME, 2));
		
		if (timer >= TRANSITION_TIME)
		{
			enabled = false;
		}
	}
	
	public void OnMinimapClick (RectTransform _source)
	{
        Vector2 localPoint;
        Vector2 screnPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_source, screnPoint, cameraRef, out localPoint))
		{
			Vector3 pos = transform.position;
			
			// Turns minimap axes by 45 degrees into world x and z and scales them by 4.4: local
			// (100, 50) gives x 220 and z 660, each clamped to ±800.
			pos.x = Mathf.Clamp((localPoint.x - localPoint.y) * 4.4f, -MAP_LIMIT, MAP_LIMIT);
            pos.z = Mathf.Clamp((localPoint.x + localPoint.y) * 4.4f, -MAP_LIMIT, MAP_LIMIT);

            transform.position = pos;
		}
	}
	
	public void JumpOver (Transform _dest)
	{
		JumpOver(_dest.position.x, _dest.position.z);
	}
	
	public void JumpOver (float _posX, float _posY)
	{
		Vector3 pos = transform.position;
		
		pos.x = _posX;
		pos.z = _posY;
		
		transform.position = pos;
	}
	
	public void LookAt (Transform _dest)
	{
		LookAt(_dest, false);
	}
	
	public void LookAt (Transform _dest, bool _withTransition)
	{
		if (!_withTransition)
		{
			transform.position = GetPositionFor(_dest);
            
        }
		else
		{
			timer = 0f;
			
			fromPos = transform.position;
			toPos = GetPositionFor(_dest);
			
			enabled = true;
		}
	}
	
	private Vector3 GetPositionFor (Transform _destination)
	{
		float angleY = transform.localRotation.eulerAngles.y;
		angleY += 180f;
		
		Vector3 pos = transform.position;
		
		float diffY = pos.y - _destination.position.y;

        // Horizontal distance at which the current pitch looks down onto the target: pitch 45 at
        // 100 units above gives 100. The rig is then placed that far back along its yaw.
        float radiusOnZY = diffY * Mathf.Tan((90f - transform.localRotation.eulerAngles.x) * Mathf.Deg2Rad);

		pos.x = _destination.position.x + Mathf.Sin(Mathf.Deg2Rad * angleY) * radiusOnZY;
        pos.z = _destination.position.z + Mathf.Cos(Mathf.Deg2Rad * angleY) * radiusOnZY;
		
		return pos;
	}
}
