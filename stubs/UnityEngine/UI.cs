// Stand-in for Unity's UI (UnityEngine.UI): texts, images and sliders keep their state; nothing is
// drawn.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>
	/// The value is kept within minValue..maxValue.
	/// </summary>
	public class Slider : Behaviour
	{
		public float minValue = 0f;
		public float maxValue = 1f;
		float current;

		public float value
		{
			get { return current; }
			set { current = Math.Clamp(value, minValue, maxValue); }
		}
	}
}
