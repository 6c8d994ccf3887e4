// Stands in for the image editor host's effect base class, config token and environment.
using System.Drawing;

namespace PaintDotNet.Effects
{
	public class EffectConfigToken
	{
	}

	public class EnvironmentParameters
	{
		// Nothing is selected in this host, so the selection is the whole bounds.
		public Rectangle GetSelection(Rectangle a_bounds)
		{
			return a_bounds;
		}
	}

	public class Effect
	{
		protected Effect(string a_name, Image a_image, bool a_bIsConfigurable)
		{
		}

		public EnvironmentParameters EnvironmentParameters { get; } = new EnvironmentParameters();

		public virtual void Render(EffectConfigToken a_parameters, RenderArgs a_dstArgs, RenderArgs a_srcArgs, Rectangle[] a_rois, int a_startIndex, int a_length)
		{
		}
	}
}
