// Stand-in for Unity's uGUI (UnityEngine.UI) and UnityEvent (UnityEngine.Events): the state the
// game's scripts set and read; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color m_Color = Color.white;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class Image : Graphic { public Sprite sprite; }

	public class Text : Graphic
	{
		public string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value; } }
	}

	public class Selectable : MonoBehaviour { public bool interactable = true; }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		[NonSerialized] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } }
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : Events.UnityEvent<string> { }
		public string text = "";
		[NonSerialized] SubmitEvent m_OnEndEdit = new SubmitEvent();
		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } }
	}
}
