// Stand-ins for two store and standard assets: the NGUI analog joystick (VCAnalogJoystickNgui) and the image
// effects' base class (ImageEffectBase), whose material is made once on first use.
using UnityEngine;

public class VCAnalogJoystickNgui : MonoBehaviour
{
	public bool visibleWhenNotActive = true;
	internal override string Shown => visibleWhenNotActive ? "joystick" : "joystick hidden";
}

public class ImageEffectBase : MonoBehaviour
{
	Material made;
	protected Material material => made ??= new Material { name = GetType ().Name };
	internal override string Shown => made == null ? null : "material " + made;
}
