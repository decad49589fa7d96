/*
 * Draws a camera's output into a RenderTexture that this object's RawImage displays. The blur
 * strength is the "_Size" float of tempImage's material, which is tweened toward a target. Opening
 * raises the blur and swaps in a texture reduced by sizeRatio. Closing lowers the blur and
 * restores a full-screen texture.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class BlurEffect : MonoBehaviour
{
	public float startBlurIntensith;
	public float OpenCaseTime = 1f;
	public float closeCaseTime = 2f;
	public float targetBlurIntensith = 18f;
	public Camera renderCamera;
	private Material orgMat;
	private RenderTexture renderTex;
	public static BlurEffect instance;
	/// <summary>
	/// Divisor for the reduced texture. Example: a 1920x1080 screen with 16 gives 120x67, since
	/// integer division drops the half pixel.
	/// </summary>
	public int sizeRatio = 16;
	public Image mainBg;
	public Image transferBg;
	private RawImage rawImage;
	public GameObject tempImage;

	void Awake()
	{
		instance = this;
		orgMat = tempImage.GetComponent<Image>().material;
		renderCamera.enabled = true;
		rawImage = GetComponent<RawImage>();
		renderTex = new RenderTexture(Screen.width, Screen.height, 0);
		renderCamera.targetTexture = renderTex;
		rawImage.texture = renderTex;
		SetBlurIntensity(startBlurIntensith, 1);
	}

	void Start()
	{
	}

	private void SetBlurIntensity(float _endIntensith, float _time = 1f)
	{
		// No tween is started when the value is already at the target.
		if (orgMat.GetFloat("_Size") != _endIntensith)
		{
			orgMat.DOFloat(_endIntensith, "_Size", _time);
		}
	}

	public void OpenBlurEffect()
	{
		if (!tempImage.activeSelf)
		{
			tempImage.SetActive(true);
		}

		SetBlurIntensity(targetBlurIntensith, 1);
		// Comparing widths lets repeated calls reuse the current texture instead of reallocating
		// it.
		if (renderTex.width != Screen.width / sizeRatio)
		{
			// The replaced texture is destroyed before the camera and RawImage are pointed at the
			// new one.
			renderTex.DiscardContents();
			Destroy(renderTex);
			renderTex = new RenderTexture(Screen.width / sizeRatio, Screen.height / sizeRatio, 0);
			renderCamera.targetTexture = renderTex;
			rawImage.texture = renderTex;
		}
	}

	public void CloceBlurEffect()
	{
		SetBlurIntensity(startBlurIntensith, 1);
		if (renderTex.width != Screen.width)
		{
			renderTex.DiscardContents();
			Destroy(renderTex);
			renderTex = new RenderTexture(Screen.width, Screen.height, 0);
			renderCamera.targetTexture = renderTex;
			rawImage.texture = renderTex;
		}
	}

	public void DisplayImage()
	{
		if (renderCamera != null)
		{
			// Renders one frame on demand into whichever texture is the current target.
			renderCamera.Render();
		}
	}
}
