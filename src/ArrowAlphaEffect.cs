using UnityEngine;
using UnityEngine.UI;

//Класс воспроизводит анимацию курсора

public class ArrowAlphaEffect : MonoBehaviour
{
	[Header("Альфа")]
	public AnimationCurve moveCurveA;//зависимость прозрачности объекта от времени оцикливания

	public float timeAtCurve;//чему равно время на кривой

	Color startLocalColor;//начальный цвет, назначается в awake
	SpriteRenderer spr;
	Image img;
	TextMesh txt_mesh;

	void Awake()
	{
		spr = GetComponent<SpriteRenderer>();
		img = GetComponent<Image>();
		txt_mesh = GetComponent<TextMesh>();

		// If several of these components are present, the last match wins: TextMesh over Image
		// over SpriteRenderer.
		if(spr != null)
		{
			startLocalColor = spr.color;
		}
		if(img != null)
		{
			startLocalColor = img.color;
		}
		if(txt_mesh != null)
		{
			startLocalColor = txt_mesh.color;
		}
	}

	//приводит объект к начальному состоянию (при выключении объекта)
	public void Reset()
	{
		timeAtCurve = 0;
		if(spr != null)
		{
			spr.color = new Color(startLocalColor.r, startLocalColor.g, startLocalColor.b, 1);
		}
		if(img != null)
		{
			// Image keeps its current RGB instead of startLocalColor, and Reset and ResetToAlpha0
			// leave a TextMesh alone.
			img.color = new Color(img.color.r, img.color.g, img.color.b, 1);
		}
	}
	
	//приводит объект к начальному состоянию (при включении объекта)
	public void ResetToAlpha0()
	{
		timeAtCurve = 0;
		if(spr != null)
		{
			spr.color = new Color(startLocalColor.r, startLocalColor.g, startLocalColor.b, 0);
		}
		if(img != null)
		{
			img.color = new Color(img.color.r, img.color.g, img.color.b, 0);
		}
	}

	void OnEnable()
	{
		timeAtCurve = 0;
	}

	void Update()
	{
		// Time grows without bound, so the curve's wrap mode decides whether the alpha repeats or
		// holds its last value.
		timeAtCurve += Time.deltaTime*3;

		//оцикливание альфы по кривой
		if(spr != null)
		{
			spr.color = new Color(startLocalColor.r, startLocalColor.g, startLocalColor.b, moveCurveA.Evaluate(timeAtCurve));
		}
		if(img != null)
		{
			img.color = new Color(img.color.r, img.color.g, img.color.b, moveCurveA.Evaluate(timeAtCurve));
		}

		if(txt_mesh != null)
		{
			txt_mesh.color = new Color(txt_mesh.color.r, txt_mesh.color.g, txt_mesh.color.b, moveCurveA.Evaluate(timeAtCurve));
		}
	}
}
