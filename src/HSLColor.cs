/*
 * Holds a color as hue, saturation, lightness and alpha and converts it to and from Unity's Color.
 * FromRGBA gives hue in degrees from 0 up to 360, with the other channels in 0–1. ToRGBA reverses
 * this through the Value helper, and the implicit operators let either type stand in for the
 * other.
 */
using UnityEngine;

public struct HSLColor {
	public float h;
	public float s;
	public float l;
	public float a;

	public HSLColor(float h, float s, float l, float a) {
		this.h = h;
		this.s = s;
		this.l = l;
		this.a = a;
	}

	public HSLColor(float h, float s, float l) {
		this.h = h;
		this.s = s;
		this.l = l;
		this.a = 1f;
	}

	public HSLColor(int h, int s, int l, int a) {
		this.h = h/255f;
		this.s = s/255f;
		this.l = l/255f;
		this.a = a/255f;
	}

	public HSLColor(int h, int s, int l) {
		this.h = h/255f;
		this.s = s/255f;
		this.l = l/255f;
		this.a = 1f;
	}

	public HSLColor(Color c) {
		HSLColor temp = FromRGBA(c);
		h = temp.h;
		s = temp.s;
		l = temp.l;
		a = temp.a;
	}

	public static HSLColor FromRGBA(Color c) {
		float h,s,l;
		float a = c.a;

		float min = Mathf.Min(Mathf.Min(c.r, c.g), c.b);
		float max = Mathf.Max(Mathf.Max(c.r, c.g), c.b);

		l = (min + max) / 2;

		if (min == max) {                               //if there is no difference between the color components
			s = 0;
			h = 0;
		} else {
			float diff = max - min;
			// Pure red (1, 0, 0) gives l 0.5, diff 1, so s = 1 / 1 = 1.
			s = l <= 0.5f ? diff / (max + min) : diff / (2f - (max + min));
			h = 0;
			if (c.r == max) {
				h = (c.g - c.b) / diff;
			} else if (c.g == max) {
				h = 2f + (c.b - c.r) / diff;
			} else if (c.b == max) {
				h = 4f + (c.r - c.g) / diff;
			}
			// Scales the sextant result to degrees and wraps negatives. When red is the max and
			// blue is above green, the result is for example -1 * 60 = -60, which becomes 300.
			h = Mathf.Repeat(h * 60, 360);
		}
		return new HSLColor(h, s, l, a);
	}

	public Color ToRGBA() {
		float rComponent;
		float gComponent;
		float bComponent;
		float aComponent = this.a;

		float temp1;
		if (this.l <= 0.5f) {
			temp1 = this.l * (1f + this.s);
		} else {
			temp1 = this.l + this.s - (this.l * this.s);
		}
		// temp1 and temp2 are the upper and lower bounds that each channel ramps between. For h 0,
		// s 1, l 0.5 they are 1 and 0, and the channels come out as (1, 0, 0).
		float temp2 = (2 * this.l) - temp1;

		if (this.s == 0) {
			bComponent = this.l;
			gComponent = this.l;
			rComponent = this.l;

		} else {

			rComponent = Value(temp2,temp1, h + 120);
			gComponent = Value(temp2,temp1, h);
			bComponent = Value(temp2,temp1, h - 120);

		}

		return new Color(rComponent, gComponent, bComponent, aComponent);
	}

	/// <summary>
	/// Returns n1 or n2 on the flat parts of the hue wheel and interpolates linearly on the
	/// 60-degree ramps. Hue is wrapped first so the ±120 offsets from ToRGBA stay in range.
	/// </summary>
	private static float Value(float n1,float n2, float hue) {
		hue = Mathf.Repeat(hue, 360);
		if (hue < 60) {
			return n1 + ((n2-n1) * (hue/60f));
		}
		if (hue < 180) {
			return n2;
		}
		if (hue < 240) {
			return n1 + ((n2 - n1) * ((240-hue) / 60f));
		}
		return n1;
	}

	public static implicit operator HSLColor(Color src) {
		return FromRGBA(src);
	}

	public static implicit operator Color(HSLColor src) {
		return src.ToRGBA();
	}
}
