/*
 * Holds an overlay list, a background and a mask overlay, each readable and replaceable through a
 * property setter or a Set call; overlays enter by AddOverlay or InsertOverlay and leave by
 * RemoveOverlay.
 */
using System.Collections.Generic;

namespace SelvaLix.Types.Interfaces
{
	/// <summary>
	/// The editing area as the undo actions change it.
	/// </summary>
	public interface IAlignmentArea
	{
		List<IOverlay> Overlays { get; set; }
		IOverlay Background { get; set; }
		IMaskOverlay MaskOverlay { get; set; }

		void AddOverlay(IOverlay overlay);
		void InsertOverlay(IOverlay inOverlay);
		void RemoveOverlay(IOverlay overlay);
		void SelectOverlay(IOverlay overlay);
		void DeselectOverlay(IOverlay overlay);
		IOverlay GetSelectedOverlay();
		void SetBackground(IOverlay background);
		void SetMaskOverlay(IMaskOverlay maskOverlay);
		void ClearAll();
	}
}
