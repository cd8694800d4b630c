// Stand-in for Unity's UI and event-system types the scripts use.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public class PointerEventData { }

	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Slider : UIBehaviour
	{
		public float minValue = 0f, maxValue = 1f;
		float m_Value;
		public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, minValue, maxValue); }
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	public class VertexHelper
	{
		readonly List<UIVertex> m_Verts = new List<UIVertex>();
		public int currentVertCount => m_Verts.Count;
		public void AddVert(UIVertex v) => m_Verts.Add(v);
		public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = m_Verts[i];
		public void SetUIVertex(UIVertex vertex, int i) => m_Verts[i] = vertex;
		/// <summary>
		/// This copies the vertices in the order they were added. Unity's version returns one entry
		/// per triangle corner.
		/// </summary>
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(m_Verts); }
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}
}
