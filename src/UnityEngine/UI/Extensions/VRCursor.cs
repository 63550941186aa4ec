/*
 * Moves a cursor object to the scaled mouse position and publishes it to VRInputModule, which also
 * receives trigger enter and exit and left clicks on the touched collider.
 */
namespace UnityEngine.UI.Extensions
{
	/**
	 * cursor moved by the mouse that forwards trigger contacts to the VR input module
	 */
	[AddComponentMenu("UI/Extensions/VR Cursor")]
	public class VRCursor : MonoBehaviour
	{
		public float xSens;
		public float ySens;
		private Collider currentCollider;

		void Update()
		{
			Vector3 _position;
			_position.x = Input.mousePosition.x * xSens;
			// Y is shifted down one unit after scaling, and z keeps the current depth.
			_position.y = Input.mousePosition.y * ySens - 1;
			_position.z = transform.position.z;
			transform.position = _position;

			VRInputModule.cursorPosition = transform.position;

			if (Input.GetMouseButtonDown(0) && currentCollider)
				VRInputModule.PointerSubmit(currentCollider.gameObject);
		}

		void OnTriggerEnter(Collider other)
		{
			VRInputModule.PointerEnter(other.gameObject);
			currentCollider = other;
		}

		void OnTriggerExit(Collider other)
		{
			VRInputModule.PointerExit(other.gameObject);
			// Any exit clears the target, so overlapping colliders leave none until the next
			// enter.
			currentCollider = null;
		}
	}
}
