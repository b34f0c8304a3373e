/*
 * Drives a health bar. OnUpdateHPBar scales the bar's width to current over max health and tints
 * it through hueShift, which converts a colour to HSB with RGBtoHSB, replaces the hue and converts
 * back with HSBtoRGB.
 */
using UnityEngine;

public class HPBarManager : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// healthStatus holds current health at [0] and max at [1]. They are copied to floats so the
	/// ratio is not integer division: 3 of 4 gives 0.75.
	/// </summary>
	void OnUpdateHPBar (int[] healthStatus)
	{
		Vector3 newScale = new Vector3(1,1,1);
		float conv_current = healthStatus[0]; float conv_max = healthStatus[1];
		newScale.x = conv_current / conv_max;
		transform.localScale = newScale;
		// set the color of the bar to a greenish hue at full health
		// make it full red at 0 health
		int tempHue = Mathf.RoundToInt((conv_current / conv_max) * 120);
		// Half health gives hue 60, yellow. Pure green supplies full saturation and brightness, so
		// only the hue changes.
		Color barColor = hueShift(new Color(0,1,0,1),tempHue,Color.white);
		GetComponent<Renderer>().material.SetColor("_Color",barColor);
	}
	
	/// <summary>
	/// Returns hue in degrees from integer channels. (255, 0, 0) gives 0, and (0, 0, 255) gives (4
	/// + 0) * 60 = 240.
	/// </summary>
	public int getHue(int r, int g, int b){
		
		float vmin = Mathf.Min(Mathf.Min(r, g), b);
		float max = Mathf.Max(Mathf.Max(r, g), b);
		float h =0;
		
		if (max == r) {
			h =(float) (g - b) / (max - vmin);
		} else if(max == g){
			h= 2 +  (float) (b - r) / (max - vmin);
		} else {
			h = 4+ (float) (r - g) / (max - vmin);
		}
		
			h *= 60;
			
			if (h<0) 
				h += 360;
			
		return Mathf.RoundToInt(h);
	}
	
	public Color hueShift(Color origColor, int hue, Color satColor) {
		HSBColor colHSB = RGBtoHSB(origColor);
        // Hue degrees are divided into the 0 to 1 range that HSBColor stores.
        colHSB.h = hue / 360f;
        return HSBtoRGB(colHSB);
    }
	
	/// <summary>
	/// Works sector by sector across 60 degree hue bands between min = b(1 - s) and max = b. At h
	/// 60, s 1 and b 1 it gives r 1, g 1, b 0, yellow; zero saturation gives grey at brightness b.
	/// </summary>
	public Color HSBtoRGB(HSBColor origColor) {
        float r = origColor.b;
        float g = origColor.b;
        float b = origColor.b;
		if (origColor.s != 0) {
            float max = origColor.b;
            float dif = origColor.b * origColor.s;
            float min = origColor.b - dif;
           
	        float h = origColor.h * 360f;
	       
	        if (h < 60f) {
		        r = max;
		        g = h * dif / 60f + min;
		        b = min;
		        } else if (h< 120f) {
		        r = -(h - 120f) * dif / 60f + min;
		        g = max;
		        b = min;
		        } else if (h< 180f) {
		        r = min;
		        g = max;
		        b = (h - 120f) * dif / 60f + min;
		        } else if (h< 240f) {
		        r = min;
		        g = -(h - 240f) * dif / 60f + min;
		        b = max;
		        } else if (h< 300f) {
		        r = (h - 240f) * dif / 60f + min;
		        g = min;
		        b = max;
		        } else if (h<= 360f) {
		        r = max;
		        g = min;
		        b = -(h - 360f ) * dif / 60 + min;
		        } else {
		        r = 0;
		        g = 0;
		        b = 0;
		        }}
        return new Color(Mathf.Clamp01(r),Mathf.Clamp01(g),Mathf.Clamp01(b),origColor.a);
		}
		
    public HSBColor RGBtoHSB(Color origColor) {
        HSBColor ret = new HSBColor();
        float r  = origColor.r;
        float g  = origColor.g;
        float b  = origColor.b;
        
        float max = Mathf.Max (r, Mathf.Max(g, b));
        
        // black
        if (max <= 0) {
            return ret;
        }
        
        float min = Mathf.Min (r, Mathf.Min(g, b));
        float dif = max - min;
        
        // Pure green (0, 1, 0) takes the g branch: 0 * 60 + 120 = 120, stored as one third.
        if (max > min) {
            if (g == max) {
                ret.h = (b - r) / dif * 60f + 120f;
            }
            else if (b == max) {
                ret.h = (r - g) / dif * 60f + 240f;
            }
            else if (b > g) {
                ret.h = (g - b) / dif * 60f + 360f;
            }
            else {
                ret.h = (g - b) / dif * 60f;
            }
            if (ret.h < 0) {
                ret.h = ret.h + 360f;
            }
        }
        else {
            ret.h = 0;
        }
        
        ret.h *= 1f/360f;
        ret.s = (dif / max) * 1f;
        ret.b = max;
        ret.a = origColor.a;
		
        return ret;   
		}
}
