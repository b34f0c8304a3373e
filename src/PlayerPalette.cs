/*
 * Recolors the home and visitor sprite textures in place. Pixels whose hue is 0 take the main team
 * color, and pixels whose hue is 200 take the trim color. hueShift keeps each pixel's brightness
 * but replaces its hue and saturation. It does this through a round trip into HSBColor via
 * RGBtoHSB and back through HSBtoRGB.
 */
using UnityEngine;

/// <summary>
/// Holds hue and saturation in 0..1, brightness as the largest RGB channel, and alpha.
/// </summary>
public class HSBColor
{
    public float h;
    public float s;
    public float b;
    public float a;

}

public class PlayerPalette : MonoBehaviour {
	public Texture2D homeSprites;
	public Texture2D visitorSprites;
	public Color homeHueMain;
	public Color homeHueTrim;
	public Color visitorHueMain;
	public Color visitorHueTrim;

	void Start () {
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Both textures go through the same per-pixel pass. A matching pixel is written back before
	/// its neighbours are read, but each pixel is read only once.
	/// </summary>
	void RecolorSprites() {
		for (int i = 0; i < homeSprites.width; i++) {
			for (int j = 0; j < homeSprites.height; j++) {
				Color currentPixel = homeSprites.GetPixel(i,j);
				// Channels are scaled to roughly 0..256 integers before getHue. Hue is a ratio of
				// channel differences, so the scale does not change it.
				int r = Mathf.RoundToInt(currentPixel.r * 256);
				int g = Mathf.RoundToInt(currentPixel.g * 256);
				int b = Mathf.RoundToInt(currentPixel.b * 256);
				// Pure red, such as (256,0,0), gives max equal to r and (0-0)/256 = 0, so it
				// counts as main.
				if (getHue(r,g,b) == 0) {
					int r2 = Mathf.RoundToInt(homeHueMain.r * 256);
					int g2 = Mathf.RoundToInt(homeHueMain.g * 256);
					int b2 = Mathf.RoundToInt(homeHueMain.b * 256);
					// Only the saturation of this color is used, and dif/max stays the same under
					// the ×256 scale, so the unclamped channels do no harm here.
					homeSprites.SetPixel(i,j, hueShift(currentPixel, getHue(r2, g2, b2), new Color(r2,g2,b2)));
				}
				// For example, (0,171,256) has b as max: 4 - 171/256 = 3.332, and ×60 = 199.9,
				// which rounds to 200, so it counts as trim.
				if (getHue(r,g,b) == 200) {
					int r2 = Mathf.RoundToInt(homeHueTrim.r * 256);
					int g2 = Mathf.RoundToInt(homeHueTrim.g * 256);
					int b2 = Mathf.RoundToInt(homeHueTrim.b * 256);
					homeSprites.SetPixel(i,j, hueShift(currentPixel, getHue(r2, g2, b2), new Color(r2,g2,b2)));
				}
			}
		}
		// The SetPixel changes stay on the CPU copy until Apply uploads the texture.
		homeSprites.Apply();

		for (int i = 0; i < visitorSprites.width; i++) {
			for (int j = 0; j < visitorSprites.height; j++) {
				Color currentPixel = visitorSprites.GetPixel(i,j);
				int r = Mathf.RoundToInt(currentPixel.r * 256);
				int g = Mathf.RoundToInt(currentPixel.g * 256);
				int b = Mathf.RoundToInt(currentPixel.b * 256);
				if (getHue(r,g,b) == 0) {
					int r2 = Mathf.RoundToInt(visitorHueMain.r * 256);
					int g2 = Mathf.RoundToInt(visitorHueMain.g * 256);
					int b2 = Mathf.RoundToInt(visitorHueMain.b * 256);
					visitorSprites.SetPixel(i,j, hueShift(currentPixel, getHue(r2, g2, b2), new Color(r2,g2,b2)));
				}
				if (getHue(r,g,b) == 200) {
					int r2 = Mathf.RoundToInt(visitorHueTrim.r * 256);
					int g2 = Mathf.RoundToInt(visitorHueTrim.g * 256);
					int b2 = Mathf.RoundToInt(visitorHueTrim.b * 256);
					visitorSprites.SetPixel(i,j, hueShift(currentPixel, getHue(r2, g2, b2), new Color(r2,g2,b2)));
				}
			}
		}
		visitorSprites.Apply();

	}

    /// <summary>
    /// Returns hue in degrees from 0 to 360, picking the sector by which channel is largest. Each
    /// sector is offset by 0, 2 or 4 sixths before scaling by 60.
    /// </summary>
    public int getHue(int r, int g, int b)
    {
        float minVal = Mathf.Min(Mathf.Min(r, g), b);
        float maxVal = Mathf.Max(Mathf.Max(r, g), b);
		float hue = 0F;
        if (maxVal == r)
        {
            hue = ((float)(g - b)) / (maxVal - minVal);
        }
        else if (maxVal == g)
        {
            hue = 2F + ((float)(b - r)) / (maxVal - minVal);
        }
        else
        {
            hue = 4F + ((float)(r - g)) / (maxVal - minVal);
        }
        hue = hue * 60;
        // A red-max pixel with b greater than g gives a negative hue. For example, -0.5×60 = -30
        // becomes 330.
        if (hue < 0) hue = hue + 360;
        return Mathf.RoundToInt(hue);

	}

	//this function will change origColor's hue to hue, and saturation to satColors saturation
	public Color hueShift(Color origColor, int hue, Color satColor)
	{
	// Brightness and alpha come from origColor. Hue is converted from degrees to 0..1, and
	// saturation is taken from satColor.
	HSBColor colHSB = RGBtoHSB(origColor);
	colHSB.h = hue/360f;
	colHSB.s = RGBtoHSB(satColor).s;
	return HSBtoRGB(colHSB);
	}   

	/// <summary>
	/// Rebuilds RGB from six 60-degree sectors. Within each sector, one channel is max, one is min,
	/// and one moves linearly between them. For example, h = 30°, s = 1, b = 1 gives max 1, min 0,
	/// r = 1, g = 30/60 = 0.5 and b = 0.
	/// </summary>
	public Color HSBtoRGB(HSBColor origColor)
	{
	    float r=origColor.b;
	    float g=origColor.b;
	    float b=origColor.b;
	    // Zero saturation leaves all three channels at the brightness, which gives a grey.
	    if (origColor.s != 0)
	    {
	        float max = origColor.b;
	        // dif is the spread between the largest and smallest channel, so min = b × (1 - s).
	        float dif = origColor.b * origColor.s;
	        float min = origColor.b - dif;
	
	        float h = origColor.h * 360f;
	
	        if (h < 60f)
	        {
	            r = max;
	            g = h * dif / 60f + min;
	            b = min;
	        }
	        else if (h < 120f)
	        {
	            r = -(h - 120f) * dif / 60f + min;
	            g = max;
	            b = min;
	        } 
	        else if (h < 180f)
	        {
	            r = min;
	            g = max;
	            b = (h - 120f) * dif / 60f + min;
	        }
	        else if (h < 240f)
	        {
	            r = min;
	            g = -(h - 240f) * dif / 60f + min;
	            b = max;
	        }
	        else if (h < 300f)
	        {
	            r = (h - 240f) * dif / 60f + min;
	            g = min;
	            b = max;
	        } 
	        else if (h <= 360f)
	        {
	            r = max;
	            g = min;
	            b = -(h - 360f) * dif / 60 + min;
	        }
	        else
	        {
	            r = 0;
	            g = 0;
	            b = 0;
	        }
	    }
	    // Each channel is clamped to 0..1, and alpha passes through unchanged.
	    return new Color(Mathf.Clamp01(r),Mathf.Clamp01(g),Mathf.Clamp01(b),origColor.a);
	}

	public HSBColor RGBtoHSB(Color origColor)
	{
	    HSBColor hsbcol = new HSBColor();
	    float r = origColor.r;
	    float g = origColor.g;
	    float b = origColor.b;
	
	    float max = Mathf.Max(r, Mathf.Max(g, b));
	
	    // Pure black returns all zeros, which skips the divisions by max below.
	    if (max <= 0)
	    {
	      return hsbcol;
	    }
	    float min = Mathf.Min(r,Mathf.Min(g,b));
	    float dif = max - min;
	
	    if (max > min)
	    {
	        // For example, (1, 0.5, 0) takes the final branch: (0.5 - 0)/1 × 60 = 30°, which
	        // becomes 0.083 after scaling, with s = 1 and b = 1.
	        if (g == max)
	        {
	            hsbcol.h = (b - r) / dif * 60f + 120f;
	        }
	        else if (b == max)
	        {
	            hsbcol.h = (r - g) / dif * 60f + 240f;
	        }
	        else if (b > g)
	        {
	            hsbcol.h = (g - b) / dif * 60f + 360f;
	        }
	        else
	        {
	            hsbcol.h = (g - b) / dif * 60f;
	        }
	        if (hsbcol.h < 0)
	        {
	            hsbcol.h = hsbcol.h + 360f;
	        }
	    }
	    else
	    {
	        hsbcol.h = 0;
	    }
	    hsbcol.h *= 1f/360f;
	    // Saturation is the channel spread relative to the largest channel, so a grey gives 0.
	    hsbcol.s = (dif / max) * 1f;
	    hsbcol.b = max;
	    hsbcol.a = origColor.a;
	    return hsbcol;
	}
}
