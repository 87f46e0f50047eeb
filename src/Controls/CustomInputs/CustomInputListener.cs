/*
 * Holds the tag, scale and response type that one input listens with, and reports each real change
 * to an optional IChange callback by calling Changed(false). Setters compare against the stored
 * value first, so assigning the same value raises no callback.
 */
using SeltaVel.Core.Help;
using SeltaVel.Ui.Displayer.Types;
using UnityEngine;

namespace SeltaVel.Common.Controls.CustomInputs
{
	public class CustomInputListener
	{
		private float _scale = 0f;

		private ResponseType _responseType = ResponseType.Instant;

		private readonly IChange _changeCallback;

		public static uint CharacterCount = 24u;

		private string _tag;

		public string TagToListenTo
		{
			get
			{
				return _tag;
			}
			set
			{
				// The shortened value is what gets compared and stored, so the change check and
				// the stored tag both use the shortened form. The constructor stores its tag
				// argument as given.
				value = Strings.ShortenString(value, (int)CharacterCount, "");
				if (value != _tag)
				{
					_tag = value;
					_changeCallback?.Changed(false);
				}
			}
		}

		public float Scale
		{
			get
			{
				return _scale;
			}
			set
			{
				if (_scale != value)
				{
					_scale = value;
					_changeCallback?.Changed(false);
				}
			}
		}

		public ResponseType ResponseType
		{
			get
			{
				return _responseType;
			}
			set
			{
				if (_responseType != value)
				{
					_responseType = value;
					_changeCallback?.Changed(false);
				}
			}
		}

		public CustomInputListener(string tag, float scale, ResponseType type, IChange changeCallback)
		{
			_tag = tag;
			_scale = scale;
			_responseType = type;
			_changeCallback = changeCallback;
		}

		public CustomInputListener(IChange changeCallback)
		{
			_changeCallback = changeCallback;
		}

		/// <summary>
		/// PadRight fills with spaces up to 24 characters, e.g. "abc" plus 21 spaces; a tag already
		/// 24 or longer is returned unchanged.
		/// </summary>
		public string GetPaddedTag()
		{
			return TagToListenTo.PadRight(24);
		}
	}
}
