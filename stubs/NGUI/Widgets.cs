// Part of the small replacement for the NGUI kit: widgets (labels, sprites, textures), grid, progress bar, NGUITools.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }

	// With no atlas to read sizes from, pixel-perfect means whole-unit position and unit scale.
	public virtual void MakePixelPerfect()
	{
		Transform t = cachedTransform;
		Vector3 p = t.localPosition;
		t.localPosition = new Vector3(System.MathF.Round(p.x), System.MathF.Round(p.y), System.MathF.Round(p.z));
		Vector3 s = t.localScale;
		t.localScale = new Vector3(s.x < 0f ? -1f : 1f, s.y < 0f ? -1f : 1f, 1f);
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
	public Vector2 effectDistance = Vector2.one;
}

public abstract class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
	public bool invert;
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }
}

public abstract class UIWidgetContainer : MonoBehaviour { }

public class UIProgressBar : UIWidgetContainer
{
	public float value = 1f;
}

public class UIGrid : UIWidgetContainer
{
	protected void Start() { Reposition(); }

	// Active children in order along one line, NGUI's default cell of 200 apart.
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(200f * i, 0f, t.localPosition.z);
			i++;
		}
	}
}

public class UIScrollView : MonoBehaviour { }

public static class NGUITools
{
	// As NGUI: activating an object whose children are all inactive activates them too, down the tree.
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
		if (!state) return;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++)
			SetActive(t.GetChild(i).gameObject, true);
	}
}
