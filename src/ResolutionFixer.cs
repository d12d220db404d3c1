using System;
using UnityEngine;

[global::System.Serializable]
public partial class ResolutionFixer : MonoBehaviour
{
	
	public virtual void Start()
	{
		if (MainCamera == null)
		{
			MainCamera = GameObject.FindWithTag("MainCamera").transform;
		}
		HeightStore = Screen.height;
		WidthStore = Screen.width;
		// Cross-multiplying makes ratiox/ratioy equal the screen aspect divided by the working
		// aspect; for example, 1920x1080 with WorkingXorRatio 4 and WorkingYorRatio 3 gives
		// 5760/4320 ≈ 1.333.
		ratiox = Screen.width * WorkingYorRatio;
		ratioy = Screen.height * WorkingXorRatio;
		// The flags are checked independently, so several can apply in turn, each working on the
		// transform as the earlier blocks left it.
		if (ChangeX)
		{
			float newScale = transform.localScale.x * ratiox / ratioy;
			Vector3 scale = transform.localScale;
			scale.x = newScale;
			transform.localScale = scale;
			// The offset from the camera is scaled by the same factor, so the object keeps its
			// relative place: an offset of 3 times 1.333 becomes 4, which moves the object by 1.
			xdistance = transform.position.x - MainCamera.position.x;
			newxdistance = xdistance * (ratiox / ratioy);
			float newPosition = transform.position.x + (newxdistance - xdistance);
			Vector3 position = transform.position;
			position.x = newPosition;
			transform.position = position;
		}
		if (ChangeY)
		{
			// Y uses the inverse factor, because a wider screen shrinks vertical extent relative
			// to horizontal.
			float newScale = transform.localScale.y * ratioy / ratiox;
			Vector3 scale = transform.localScale;
			scale.y = newScale;
			transform.localScale = scale;
			xdistance = transform.position.y - MainCamera.position.y;
			newxdistance = xdistance * (ratioy / ratiox);
			float newPosition = transform.position.y + (newxdistance - xdistance);
			Vector3 position = transform.position;
			position.y = newPosition;
			transform.position = position;
		}
		if (ChangeXRotated)
		{
			// The rotated variants scale the other local axis but still move along the same world
			// axis.
			float newScale = transform.localScale.y * ratiox / ratioy;
			Vector3 scale = transform.localScale;
			scale.y = newScale;
			transform.localScale = scale;
			xdistance = transform.position.x - MainCamera.position.x;
			newxdistance = xdistance * (ratiox / ratioy);
			float newPosition = transform.position.x + (newxdistance - xdistance);
			Vector3 position = transform.position;
			position.x = newPosition;
			transform.position = position;
		}
		if (ChangeYRotated)
		{
			float newScale = transform.localScale.x * ratioy / ratiox;
			Vector3 scale = transform.localScale;
			scale.x = newScale;
			transform.localScale = scale;
			xdistance = transform.position.y - MainCamera.position.y;
			newxdistance = xdistance * (ratioy / ratiox);
			float newPosition = transform.position.y + (newxdistance - xdistance);
			Vector3 position = transform.position;
			position.y = newPosition;
			transform.position = position;
		}
	}
	
	public virtual void Main()
	{
	}
}
