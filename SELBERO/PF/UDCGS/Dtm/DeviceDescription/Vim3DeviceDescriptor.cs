/*
 * Builds a VIM3 device description from one XML device element. The base IO-Link descriptor takes
 * the element, path and ID, and then this constructor reads optional attributes into read-only
 * settings. Field initializers run before the constructor body, so each setting keeps its default
 * when its attribute is absent. Vim3DeviceDescriptorList creates one instance per element.
 */
using System;
using System.Xml;

using SELBERO.DTM.General;
using SELBERO.DTM.DeviceDescription;

using SELBERO.PROTOCOL.IOLINK.DeviceDescription;


namespace SELBERO.PF.UDCGS.Dtm.DeviceDescription
{
	[System.Runtime.InteropServices.ComVisible(false)]

	public class Vim3DeviceDescriptor : IoLinkDeviceDescriptor
	{
		#region private variables
		#endregion


		#region constructor & destructor section
		/// <summary>
		/// Each attribute is tested with HasAttribute before it is read, so a missing one leaves
		/// the default; for example, without ResFactor, ResolutionFactor stays 10.
		/// </summary>
		public Vim3DeviceDescriptor(XmlElement deviceelement, string datapath, string  id)			
			: base(deviceelement, datapath,  id)		// give path and ID to the parent
		{
			if (deviceelement.HasAttribute("NoEchoTrendValue"))
				NoEchoTrendValue = ToolFunctions.ToInt(deviceelement.GetAttribute("NoEchoTrendValue"));

			// The value is upper-cased and compared with YES, so yes or Yes also lock the buttons.
			// Any other present value unlocks them, and an absent attribute keeps the default of
			// true.
			if (deviceelement.HasAttribute("ProgrammingButtonsLocked"))
				ProgrammingButtonsLocked = deviceelement.GetAttribute("ProgrammingButtonsLocked").ToUpper() == "YES";

			if (deviceelement.HasAttribute("AutoAmplitudeOffset"))
				AutoAmplitudeOffset = ToolFunctions.ToInt(deviceelement.GetAttribute("AutoAmplitudeOffset"));
			if (deviceelement.HasAttribute("AutoDistanceeOffset"))
				AutoDistanceOffset = ToolFunctions.ToInt(deviceelement.GetAttribute("AutoDistanceeOffset"));

			if (deviceelement.HasAttribute("ResFactor"))
				m_ResolutionFactor = ToolFunctions.ToInt(deviceelement.GetAttribute("ResFactor"));
			
			if (deviceelement.HasAttribute("RangeMin"))
				m_RangeMin = ToolFunctions.ToInt(deviceelement.GetAttribute("RangeMin"));
			if (deviceelement.HasAttribute("RangeMax"))
				m_RangeMax = ToolFunctions.ToInt(deviceelement.GetAttribute("RangeMax"));


			#region Read Output Types
			// Matching is case-insensitive. A value other than ANALOG or SWITCH, or a missing
			// attribute, leaves the field at the enum's default value.
			if (deviceelement.HasAttribute("OutputType1"))
			{
				switch (deviceelement.GetAttribute("OutputType1").ToUpper())
				{
					case "ANALOG":
						m_OutputType1 = enumOutputKind.Analog;
						break;
					case "SWITCH":
						m_OutputType1 = enumOutputKind.Switch;
						break;
				}
			}

			if (deviceelement.HasAttribute("OutputType2"))
			{
				switch (deviceelement.GetAttribute("OutputType2").ToUpper())
				{
					case "ANALOG":
						m_OutputType2 = enumOutputKind.Analog;
						break;
					case "SWITCH":
						m_OutputType2 = enumOutputKind.Switch;
						break;
				}
			}
			#endregion

			// Unlike the other settings, WEBLink gets its default only in this else branch,
			// because the auto-property has no initializer.
			if (deviceelement.HasAttribute("WEBLink"))
				WEBLink = deviceelement.GetAttribute("WEBLink");
			else
				WEBLink = "www.sensor-vendor.example";
		}

		protected override bool Dispose(bool disposing)
		{
			return true;
		}
		#endregion


		#region properties
		public int ResolutionFactor
		{
			get
			{
				return m_ResolutionFactor;
			}
		}

		public int RangeMax
		{
			get { return m_RangeMax; }
		}

		public int RangeMin
		{
			get { return m_RangeMin; }
		}

		public enumOutputKind OutputType1
		{
			get
			{
				return m_OutputType1;
			}
		}

		public enumOutputKind OutputType2
		{
			get
			{
				return m_OutputType2;
			}
		}

		public string WEBLink { get; private set; }
		#endregion

		#region private fields
		/// <summary>
		/// These are the values used when the device element omits the matching attribute:
		/// resolution 10 and a range from 0 to 255.
		/// </summary>
		private int m_ResolutionFactor = 10;
		private int m_RangeMax = 255;
		private int m_RangeMin = 0;
		private enumOutputKind m_OutputType1;
		private enumOutputKind m_OutputType2;

        public readonly int NoEchoTrendValue = 0;
		public readonly int AutoAmplitudeOffset = 2;
		public readonly int AutoDistanceOffset = 2;
		public readonly bool ProgrammingButtonsLocked = true;
		#endregion
	}
}
