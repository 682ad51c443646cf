/*
 * Declares the contracts for record comments and their list, and for the unit settings shared by
 * hardware channels and virtual channels. A comment pairs text with a record, a start and end
 * TimeIndex and a BitsClass of channels. The list is queried for one RecordVChannelIndex or in
 * full, and entries are fetched or removed by position. Hardware units and virtual units both
 * extend one base of points, differences, decimal places and unit type. Virtual units reach their
 * hardware units through BaseUnits.
 */
using System;
using System.Collections.Generic;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.CommonTypes
{
	public interface CommentsSettingsI
	{
		String Comment { get; set; }
		RecordIndex RecordIndex { get; }
		TimeIndex StartPoint { get; }
		TimeIndex EndPoint { get; }
		/// <summary>
		/// Channels is a bit set, so one comment can cover several channels; enumerating it yields
		/// a VirtualChannelIndex for each set bit below ActiveBits.
		/// </summary>
		BitsClass Channels { get; }
		CommentLocationE CommentLocation { get; }
		String CommentNotes { get; set; }
		SelectionV2C Selection { get; }
	}

	public interface CommentsSettingsListI : IFileManagementBase
	{
		void AddComment(CommentsSettings cs);
		int NumberOfCommentsForChannelRecord(RecordVChannelIndex rChan);
		IEnumerable<CommentsSettingsI> GetComments(RecordVChannelIndex rChan);
		IEnumerable<CommentsSettingsI> GetAllComments();
		/// <summary>
		/// GetCommentIndex and RemoveComment take an int position rather than a
		/// RecordVChannelIndex.
		/// </summary>
		CommentsSettings GetCommentIndex(int removeIndex);
		void RemoveComment(int removeIndex);
	}



	/// <summary>
	/// In the end all we are after is the min and max so plot and text can stay correct
	/// </summary>
	public interface IUnitsBase
	{
		bool ConversionOn { get; set; }
		float Point1 { get; set; }
		float Point2 { get; set; }
		float Diff1 { get; set; }
		float Diff2 { get; set; }
		short DecimalPlaces { get; set; }
		UnitTypeE UnitType { get; set; }
		SetUnitsForE SetUnitsFor { get; set; }
		/// <summary>
		/// Points and differences are read and written as one group of four, matching the four
		/// properties above.
		/// </summary>
		void GetPointsAndDiffs(out float point1, out float point2, out float diff1, out float diff2);
		void SetPointsAndDiffs(float point1, float point2, float diff1, float diff2);
		void GetUnitSettings(out UnitTypeE unitType, out string name, out short decimalPlaces, out bool converstionOn, out SetUnitsForE setUnitsFor);
		void SetUnitSettings(UnitTypeE unitType, string name, short decimalPlaces, bool converstionOn, SetUnitsForE setUnitsFor);
		void GetScaleAndOffset(out float volts_scale, out float units_offset);
		void UpdateUnitsNonScale(IVirtualUnits cmp);//Just the non scale things
		float ApplyUnits2RawValue(float rawValue);
		bool ImportOrExportDataWithVersion(IFileAccessEQ file);
	}

	//These units are for the hardware
	public interface IHardwareUnits : IUnitsBase
	{
		float MaxScale { get; set; }
		float MinScale { get; set; }
		float MaxScaleWithUnits { get; }
		float MinScaleWithUnits { get; }
		IHardwareUnits CloneMe();
		bool ComapreUnits(IHardwareUnits cmp);
		String UnitsName { get; set; }
	}

	//These units are for the virtual channels as in what is displayed in the Front and Text Panels
	public interface IVirtualUnits : IUnitsBase
	{
		IHardwareUnits BaseUnits { get; set; }
		/// <summary>
		/// Virtual units keep their own MaxVScale and MinVScale, apart from the MaxScale and
		/// MinScale of the hardware units under BaseUnits.
		/// </summary>
		float MaxVScale { get; set; }
		float MinVScale { get; set; }
		float MaxVScaleWithUnits { get; }
		float MinVScaleWithUnits { get; }
		VirtualUnits CloneVMe();
		void ResetVirtualMinMax();
		bool ComapreUnits(IVirtualUnits cmp);
		String UnitsVName { get; set; }

	}


	/// <summary>
	/// SetUnitsForE chooses how far a units change reaches: all and new pages, current pages, or
	/// new data only.
	/// </summary>
	public enum SetUnitsForE { AllAndNewPagesE, CurrentPagesE, NewDataOnlyE };
	public enum UnitTypeE { TwoPointCalibrationE, PointAndDifferenceE };


}
