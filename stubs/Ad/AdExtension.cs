// Stand-in for the ad wrapper library's shared types (namespace Ad.Extension): enums, event delegates, helpers, placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ad.Extension
{
	public enum AdBannerType
	{
		Nend,
		WebView,
		Imobile,
		Zucks,
		Admob,
		Fluct
	}

	public enum AdRectangleType
	{
		Nend,
		WebView,
		Imobile,
		Zucks,
		Admob,
		Five,
		Fluct
	}

	[Flags]
	public enum BannerPoint
	{
		TOP = 1,
		BOTTOM = 2,
		ALL = TOP | BOTTOM
	}

	public enum BannerState
	{
		LOAD_COMPLETE,
		CLICK,
		FAILD,
		CLOSE
	}

	public enum MovieState
	{
		READY,
		FINISH,
		FAILD
	}

	public delegate void BannerEvent(string source, BannerState state);

	public delegate void MovieEvent(string movietype, MovieState state, string log);

	public static class AdExtensions
	{
		public static string StringBuild(string a, string b)
		{
			return a + b;
		}
	}

	public static class AdDebug
	{
		public static void Log(object message)
		{
			Debug.Log(message);
		}

		public static void LogError(object message)
		{
			Debug.LogError(message);
		}

		public static void LogWarning(object message)
		{
			Debug.LogWarning(message);
		}
	}

	public static class DeviceInfo
	{
		// Android web views measure in density-independent pixels: 160 dpi is a ratio of 1.
		public static float WebDpiRatio
		{
			get { return Screen.dpi > 0f ? Screen.dpi / 160f : 1f; }
		}
	}

	/// <summary>
	/// A scene placeholder that marks where an ad goes; its objects give the on-screen area.
	/// </summary>
	public class AdRectBase : MonoBehaviour
	{
		[SerializeField] private string adtag = null;
		[SerializeField] private List<AdRectBaseoObj> objs = new List<AdRectBaseoObj>();

		public string GetTag { get { return adtag; } }
		public List<AdRectBaseoObj> BaseObjList { get { return objs; } }
	}

	[Serializable]
	public class AdRectBaseoObj
	{
		public Renderer target;
		private Bounds size;

		public Bounds GetSize { get { return size; } }

		public void VertexUpdate()
		{
			if (target != null) size = target.bounds;
		}

		public void VertexDisable()
		{
			if (target != null) target.enabled = false;
		}
	}
}
