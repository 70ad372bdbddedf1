public class ShaderScroller : UnityEngine.MonoBehaviour
{
	private UnityEngine.Material CachedMaterial;

	private float incrementValue;

	private float deltaMod;

	/// <summary>
	/// Default scroll rate is 0.1 per second.
	/// </summary>
	public ShaderScroller()
	{
		this.deltaMod = 0.1f;
	}

	private void Start()
	{
		this.CachedMaterial = base.gameObject.renderer.material;
		// Renderer.material gives an instance, which is why the names have the " (Instance)"
		// suffix. These screen atlases scroll 20x slower.
		if (this.CachedMaterial.name == "CMDAtlas_Screens (Instance)")
		{
			this.deltaMod = 0.005f;
		}
		if (this.CachedMaterial.name == "LABAtlas_Screens (Instance)")
		{
			this.deltaMod = 0.005f;
		}
		if (this.CachedMaterial.name == "PROAtlas_Screens (Instance)")
		{
			this.deltaMod = 0.005f;
		}
		if (this.CachedMaterial.name == "TESTAtlas_Screens (Instance)")
		{
			this.deltaMod = 0.005f;
		}
	}

	private void Update()
	{
		if (this.CachedMaterial != null && this.CachedMaterial.HasProperty("_TimeMod"))
		{
			// The value wraps to [0,1). For example, at a rate of 0.1 it loops every 10 seconds.
			this.incrementValue += UnityEngine.Time.deltaTime * this.deltaMod;
			this.incrementValue %= 1f;
			this.CachedMaterial.SetFloat("_TimeMod", this.incrementValue);
		}
	}
}
