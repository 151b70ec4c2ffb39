/*
 * Changes only an Image's alpha and does nothing for a null image.
 */
using UnityEngine;

using UnityEngine.UI;

public static class Extensions {

	public static void setTransparency(this Image p_image, float p_transparency)
	{ 
		if(p_image!=null)
		{
			Color color = p_image.color;
			color.a = p_transparency;
			p_image.color = color;    
		}
	}

}
