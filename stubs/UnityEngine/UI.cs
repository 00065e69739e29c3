// Stand-in for the Unity engine: UI components, events and pointer handlers. Not Unity's code;
// written from what the game's scripts and the host call. A value or text set to something new
// fires onValueChanged, as in the engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> _listeners = new List<Action>();

		public void AddListener(Action call)
		{
			_listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (Action listener in _listeners.ToArray())
			{
				listener();
			}
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<Action<T0>> _listeners = new List<Action<T0>>();

		public void AddListener(Action<T0> call)
		{
			_listeners.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (Action<T0> listener in _listeners.ToArray())
			{
				listener(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = string.Empty;

		public Color color { get; set; } = new Color(0, 0, 0);

		public int fontSize { get; set; } = 14;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	/// <summary>
	/// A control whose value, set to something new, fires onValueChanged; the same value fires nothing.
	/// </summary>
	public class ValueControl<T> : Behaviour
	{
		public UnityEvent<T> onValueChanged { get; } = new UnityEvent<T>();

		protected void Change(ref T field, T value)
		{
			if (!EqualityComparer<T>.Default.Equals(field, value))
			{
				field = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Dropdown : ValueControl<int>
	{
		int _value;

		public List<string> options { get; } = new List<string>();

		public int value
		{
			get { return _value; }
			set { Change(ref _value, value); }
		}

		public void ClearOptions()
		{
			options.Clear();
		}

		public void AddOptions(List<string> options)
		{
			this.options.AddRange(options);
		}
	}

	public class Slider : ValueControl<float>
	{
		float _value;

		public float value
		{
			get { return _value; }
			set { Change(ref _value, value); }
		}
	}

	public class InputField : ValueControl<string>
	{
		string _text = string.Empty;

		public string text
		{
			get { return _text; }
			set { Change(ref _text, value); }
		}
	}
}
