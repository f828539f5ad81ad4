// Stand-in for UnityEngine.UI's graphics: Graphic, MaskableGraphic, Image, RawImage and Text keep
// their values (sprite, colour, text...) and draw nothing; Text measures itself through the
// TextGenerator stand-in for its preferred size. VertexHelper, BaseMeshEffect, Shadow and Outline
// are there for the mesh effects, which have no mesh to change here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public interface ILayoutElement
	{
		float preferredWidth { get; }
		float preferredHeight { get; }
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] private Color myColor = Color.white;

		public virtual Color color
		{
			get => myColor;
			set => myColor = value;
		}

		public RectTransform rectTransform => transform as RectTransform;

		public Canvas canvas => GetComponentInParent<Canvas>(true);

		/// <summary>
		/// Both dirty calls are empty here. Unity marks the graphic for rebuild by its canvas.
		/// </summary>
		public virtual void SetVerticesDirty() { }

		public virtual void SetMaterialDirty() { }

		protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic, ILayoutElement
	{
		[SerializeField] private Sprite mySprite;
		[SerializeField] private bool myPreserveAspect;

		public Sprite sprite
		{
			get => mySprite;
			set => mySprite = value;
		}

		public bool preserveAspect
		{
			get => myPreserveAspect;
			set => myPreserveAspect = value;
		}

		/// <summary>
		/// These are the sprite's rect in pixels as they stand. Unity's Image divides them by its
		/// pixelsPerUnit, and so does its SetNativeSize.
		/// </summary>
		public float preferredWidth => mySprite == null ? 0f : mySprite.rect.width;
		public float preferredHeight => mySprite == null ? 0f : mySprite.rect.height;

		/// <summary>Sizes the rect to the sprite's size.</summary>
		public void SetNativeSize()
		{
			if (mySprite != null)
			{
				rectTransform.anchorMax = rectTransform.anchorMin;
				rectTransform.sizeDelta = new Vector2(preferredWidth, preferredHeight);
			}
		}
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] private Texture myTexture;

		public Texture texture
		{
			get => myTexture;
			set => myTexture = value;
		}
	}

	public class Text : MaskableGraphic, ILayoutElement
	{
		[SerializeField] private string myText = string.Empty;
		[SerializeField] private Font myFont;
		[SerializeField] private int myFontSize = 14;
		[SerializeField] private float myLineSpacing = 1f;
		[SerializeField] private bool myRichText = true;
		[SerializeField] private TextAnchor myAlignment = TextAnchor.UpperLeft;
		[SerializeField] private HorizontalWrapMode myHorizontalOverflow = HorizontalWrapMode.Wrap;
		[SerializeField] private VerticalWrapMode myVerticalOverflow = VerticalWrapMode.Truncate;
		private TextGenerator myGenerator;

		public virtual string text
		{
			get => myText;
			set => myText = value ?? string.Empty;
		}

		public Font font
		{
			get => myFont;
			set => myFont = value;
		}

		public int fontSize
		{
			get => myFontSize;
			set => myFontSize = value;
		}

		public float lineSpacing
		{
			get => myLineSpacing;
			set => myLineSpacing = value;
		}

		public TextAnchor alignment
		{
			get => myAlignment;
			set => myAlignment = value;
		}

		public HorizontalWrapMode horizontalOverflow
		{
			get => myHorizontalOverflow;
			set => myHorizontalOverflow = value;
		}

		public VerticalWrapMode verticalOverflow
		{
			get => myVerticalOverflow;
			set => myVerticalOverflow = value;
		}

		public float pixelsPerUnit
		{
			get
			{
				var c = canvas;
				return c == null ? 1f : c.scaleFactor;
			}
		}

		public TextGenerator cachedTextGenerator => myGenerator ??= new TextGenerator();

		public float preferredWidth => cachedTextGenerator.GetPreferredWidth(myText, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit;

		public float preferredHeight => cachedTextGenerator.GetPreferredHeight(myText, GetGenerationSettings(new Vector2(rectTransform.rect.size.x, 0f))) / pixelsPerUnit;

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			// Font, alignment and vertical overflow are left out of the settings here, unlike
			// Unity's Text, which passes them to the generator.
			return new TextGenerationSettings
			{
				fontSize = myFontSize,
				lineSpacing = myLineSpacing,
				richText = myRichText,
				scaleFactor = pixelsPerUnit,
				horizontalOverflow = myHorizontalOverflow,
				generationExtents = extents
			};
		}
	}

	/// <summary>The vertices of a graphic's mesh: there are none here.</summary>
	public class VertexHelper
	{
		/// <summary>
		/// The count is always 0 and Clear and FillMesh do nothing here. Unity's helper keeps the
		/// vertices and writes them into the mesh.
		/// </summary>
		public int currentVertCount => 0;

		public void Clear() { }

		public void FillMesh(Mesh mesh) { }
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class BaseMeshEffect : UIBehaviour
	{
		public Graphic graphic => GetComponent<Graphic>();

		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		[SerializeField] private Color myEffectColor = new Color(0f, 0f, 0f, 0.5f);

		public Color effectColor
		{
			get => myEffectColor;
			set => myEffectColor = value;
		}

		public override void ModifyMesh(VertexHelper vh) { }
	}

	public class Outline : Shadow { }
}
