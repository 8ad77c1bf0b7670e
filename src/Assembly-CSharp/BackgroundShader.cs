/*
 * Holds one material and swaps its shader between a search shader and a blur shader, tracking
 * which one is active. Each property getter and setter first checks that the current shader has
 * the named property. When the shader lacks it, a warning is logged and the material is left
 * untouched, so callers can use one property name with either shader.
 */
using UnityEngine;

public class BackgroundShader
{
	public bool IsBlurShader
	{
		get
		{
			return this.isBlurShader;
		}
	}

	public void SetShader(bool isUseShader2)
	{
		// True selects the blur shader, false the search shader.
		if (isUseShader2)
		{
			this.isBlurShader = true;
			this.material.shader = this.blur;
		}
		else
		{
			this.isBlurShader = false;
			this.material.shader = this.search;
		}
		AcLogger.Debug("[BackShader] SwapShader : to {0}", new object[]
		{
			this.material.shader.name
		});
	}

	public float GetFloat(string propertyName)
	{
		if (this.material.HasProperty(propertyName))
		{
			return this.material.GetFloat(propertyName);
		}
		AcLogger.LogWarning("[BackShader] GetFloat : does not exist property = {0} / shader name = {1}", new object[]
		{
			propertyName,
			this.material.shader.name
		});
		// A missing property reads as 0, which cannot be told apart from a real zero value.
		return 0f;
	}

	public void SetFloat(string propertyName, float value)
	{
		if (this.material.HasProperty(propertyName))
		{
			this.material.SetFloat(propertyName, value);
		}
		else
		{
			AcLogger.LogWarning("[BackShader] SetFloat : does not exist property = {0} / shader name = {1}", new object[]
			{
				propertyName,
				this.material.shader.name
			});
		}
	}

	public void SetColor(string propertyName, Color color)
	{
		if (this.material.HasProperty(propertyName))
		{
			this.material.SetColor(propertyName, color);
		}
		else
		{
			AcLogger.LogWarning("[BackShader] SetColor : does not exist property = {0} / shader name = {1}", new object[]
			{
				propertyName,
				this.material.shader.name
			});
		}
	}

	public void SetTexture(string propertyName, Texture2D texture)
	{
		// A null texture is rejected before the property check, so the material keeps its existing
		// texture.
		if (texture == null)
		{
			AcLogger.LogWarning("[BackShader] SetTexture: texture is null / property = {0} / shader name = {1}", new object[]
			{
				propertyName,
				this.material.shader.name
			});
		}
		else if (this.material.HasProperty(propertyName))
		{
			this.material.SetTexture(propertyName, texture);
		}
		else
		{
			AcLogger.LogWarning("[BackShader] SetTexture: does not exist property = {0} / shader name = {1}", new object[]
			{
				propertyName,
				this.material.shader.name
			});
		}
	}

	public Shader search;

	public Shader blur;

	public Material material;

	private bool isBlurShader;
}
