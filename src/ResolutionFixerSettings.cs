using UnityEngine;

/// <summary>
/// The Inspector settings and working values of ResolutionFixer.
/// </summary>
public partial class ResolutionFixer
{
	public Transform MainCamera;
	public bool ChangeX;
	public bool ChangeY;
	public bool ChangeXRotated;
	public bool ChangeYRotated;
	/// <summary>
	/// The aspect ratio the scene was laid out for, such as 16 by 9.
	/// </summary>
	public float WorkingXorRatio;
	public float WorkingYorRatio;
	int HeightStore;
	int WidthStore;
	float ratiox;
	float ratioy;
	float xdistance;
	float newxdistance;
}
