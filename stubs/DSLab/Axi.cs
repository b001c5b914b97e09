// Stand-in for DSLab's Axi helpers (device enumeration, COM activation, pins and formats): they
// hand out the stand-in camera of StandInCamera.cs instead of DirectShow objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DSLab
{
	public static class Axi
	{
		static readonly Guid VideoInputDeviceCategory = new Guid("{860BB310-5D01-11d0-BD3B-00A0C911CE86}");

		static readonly Dictionary<Guid, Func<object>> Classes = new Dictionary<Guid, Func<object>> {
			{ new Guid("{E436EBB3-524F-11CE-9F53-0020AF0BA770}"), () => new StandInGraph() },
			{ new Guid("{BF87B6E1-8C27-11d0-B3F0-00AA003761C5}"), () => new StandInBuilder() },
			{ new Guid("{C1F400A0-3F08-11D3-9F0B-006008039E37}"), () => new StandInGrabber() },
		};

		/// <summary>
		/// Video input devices: the stand-in camera while its image file exists.
		/// </summary>
		public static List<CxFilterInfo> GetFilterList(Guid category)
		{
			var list = new List<CxFilterInfo>();
			if (category == VideoInputDeviceCategory && StandInCamera.Present)
				list.Add(new CxFilterInfo { Name = StandInCamera.Name, MonikerString = StandInCamera.Moniker });
			return list;
		}

		public static object CreateFilterFromMoniker(string moniker)
		{
			if (moniker != StandInCamera.Moniker || !StandInCamera.Present)
				throw new ArgumentException("No device has the moniker " + moniker + ".");
			return new StandInCamera();
		}

		public static object CoCreateInstance(string clsid)
		{
			return Classes.TryGetValue(new Guid(clsid), out var create) ? create() : null;
		}

		public static List<CxPinInfo> GetPinList(IBaseFilter filter)
		{
			return ((StandInCamera)filter).Pins.Select(p => new CxPinInfo { Name = p.Name, Direction = PIN_DIRECTION.PINDIR_OUTPUT }).ToList();
		}

		/// <summary>
		/// The index-th pin of the given direction, or null.
		/// </summary>
		public static IPin FindPin(IBaseFilter filter, int index, PIN_DIRECTION direction)
		{
			var pins = direction == PIN_DIRECTION.PINDIR_OUTPUT ? ((StandInCamera)filter).Pins : new StandInPin[0];
			return index < pins.Length ? pins[index] : null;
		}

		/// <summary>
		/// One RGB24 format of the image file's size.
		/// </summary>
		public static List<CxFormatInfo> GetFormatList(IPin pin)
		{
			return new List<CxFormatInfo> { new CxFormatInfo { VideoSize = StandInCamera.ImageSize() } };
		}

		public static void SetFormatSize(IPin pin, CxFormatInfo format)
		{
			if (pin != null && format != null)
				((StandInPin)pin).Format = format;
		}

		public static VIDEOINFOHEADER GetVideoInfo(ISampleGrabber grabber)
		{
			return ((StandInGrabber)grabber).Header;
		}

		/// <summary>
		/// The first filter in the graph that offers the interface.
		/// </summary>
		public static T GetInterface<T>(IGraphBuilder graph)
		{
			return ((StandInGraph)graph).Filters.OfType<T>().FirstOrDefault();
		}
	}
}
