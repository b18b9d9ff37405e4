using UnityEngine;

namespace Brimetro
{
	public interface IBlendPaintable
	{
		/// <summary>
		/// Called for each paint step of a stroke, between OnBeginPaint and OnEndPaint.
		/// </summary>
		void OnPaint(Vector3 aBrushPoint, float aBrushSize, float aBrushStrength, Color aColor);

		/* Use this to set any materials used on your object - be sure you don't already have a material matching this object,
		 * otherwise, you will have ugly situtation when you try to paint once your project is built.
		 */
		bool OnSetPaintObject();
		/// <summary>
		/// Pairs with OnEndPaint; work started here should be finished there.
		/// </summary>
		void OnBeginPaint();
		void OnEndPaint();

		/* Do you want to manually set when your paint operations are done, or have the plugin do it?  By default, this is false,
		 * which will call your OnBeginPaint before your first paint operation of a stroke, and your OnEndPaint at the end of that stroke.
		 * 
		 * If you have an object that needs a manual rebuild step, such as the terrain, you will need to set this to true, and make sure
		 * you include that rebuild step in your OnEndPaint.
		 * 
		 * If you're not sure, don't override this.
		 */
		bool OverridePainting { get; }
	}
}
