/*
 * Scrolls this object's material by writing a value that wraps within [0,1) to its _TimeMod
 * property every frame. Four named screen atlas materials scroll at 0.005 per second instead of
 * 0.1.
 */
using UnityEngine;

public class ShaderScroller : MonoBehaviour
{
	private Material CachedMaterial;

	private float incrementValue;

	private float deltaMod = 0.1f;

	private void Start()
	{
		CachedMaterial = gameObject.renderer.material;
		if (CachedMaterial.name == "CMDAtlas_Screens (Instance)")
		{
			deltaMod = 0.005f;
		}
		if (CachedMaterial.name == "LABAtlas_Screens (Instance)")
		{
			deltaMod = 0.005f;
		}
		if (CachedMaterial.name == "PROAtlas_Screens (Instance)")
		{
			deltaMod = 0.005f;
		}
		if (CachedMaterial.name == "TESTAtlas_Screens (Instance)")
		{
			deltaMod = 0.005f;
		}
	}

	private void Update()
	{
		if (CachedMaterial != null && CachedMaterial.HasProperty("_TimeMod"))
		{
			incrementValue += Time.deltaTime * deltaMod;
			// At 0.1 per second the value climbs from 0 to 1 in ten seconds, then wraps to 0.
			incrementValue %= 1f;
			CachedMaterial.SetFloat("_TimeMod", incrementValue);
		}
	}
}
