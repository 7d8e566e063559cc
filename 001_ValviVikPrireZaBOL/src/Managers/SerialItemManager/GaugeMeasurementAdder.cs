/*
 * Collects the settings for a run of gauge measurements and appends that run to a calibration
 * reference's measurement list. The factory that takes a CalibrationReference links the object to
 * that reference and takes the item number from its parent gauge. AppendNewMeasurements checks the
 * validation rules, then adds NumberOfMeasurementsToCreate measurements. Each one gets a
 * description, units, tolerance and min/max bounds, and its standard steps by Increment. The rules
 * require a Standard and a count from 1 to 100.
 */
using System;
using System.Collections.Generic;
using Csla;
using Csla.Validation;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using CSLA=Csla;
using CslaData=Csla.Data;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
[Serializable()]
	public class GaugeMeasurementAdder : TransactionableObject<GaugeMeasurementAdder>
    {
		#region Business Properties and Methods
		private static PropertyInfo<string> ItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("ItemNumber"));
        public string ItemNumber
        {
            get { return GetProperty<string>(ItemNumberProperty); }
            set { SetProperty<string>(ItemNumberProperty, value); }
        }

        private static PropertyInfo<bool> AppendSetPointProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AppendSetPoint"));
        public bool AppendSetPoint
        {
            get { return GetProperty<bool>(AppendSetPointProperty); }
            set { SetProperty<bool>(AppendSetPointProperty, value); }
        }

        private static PropertyInfo<int> NumberOfMeasurementsToCreateProperty = RegisterProperty<int>(new PropertyInfo<int>("NumberOfMeasurementsToCreate"));
        public int NumberOfMeasurementsToCreate
        {
            get { return GetProperty<int>(NumberOfMeasurementsToCreateProperty); }
            set { SetProperty<int>(NumberOfMeasurementsToCreateProperty, value); }
        }

        private static PropertyInfo<decimal?> StandardProperty = RegisterProperty<decimal?>(new PropertyInfo<decimal?>("Standard"));
        public decimal? Standard
        {
            get { return GetProperty<decimal?>(StandardProperty); }
            set { SetProperty<decimal?>(StandardProperty, value); }
        }

        private static PropertyInfo<decimal> IncrementProperty = RegisterProperty<decimal>(new PropertyInfo<decimal>("Increment"));
        public decimal Increment
        {
            get { return GetProperty<decimal>(IncrementProperty); }
            set { SetProperty<decimal>(IncrementProperty, value); }
        }

        private static PropertyInfo<string> DescriptionProperty = RegisterProperty<string>(new PropertyInfo<string>("Description"));
        public string Description
        {
            get { return GetProperty<string>(DescriptionProperty); }
            set { SetProperty<string>(DescriptionProperty, value); }
        }

        private static PropertyInfo<decimal?> ToleranceOverrideProperty = RegisterProperty<decimal?>(new PropertyInfo<decimal?>("ToleranceOverride"));
        public decimal? ToleranceOverride
        {
            get { return GetProperty<decimal?>(ToleranceOverrideProperty); }
            set { SetProperty<decimal?>(ToleranceOverrideProperty, value); }
        }

        private static PropertyInfo<string> UnitsProperty = RegisterProperty<string>(new PropertyInfo<string>("Units"));
        public string Units
        {
            get { return GetProperty<string>(UnitsProperty); }
            set { SetProperty<string>(UnitsProperty, value); }
        }

        /// <summary>
        /// InventoryItem is looked up through GetDependencyProperty with the current ItemNumber as
        /// the key, so the result depends on whatever ItemNumber holds at the time of reading.
        /// </summary>
        private static DependencyPropertyInfo<INVENTRY, string> INVENTRYObjectProperty = (DependencyPropertyInfo<INVENTRY, string>)RegisterProperty<INVENTRY>(new DependencyPropertyInfo<INVENTRY, string>("InventoryItem"));
        [System.ComponentModel.Browsable(false)]
		public INVENTRY InventoryItem
        {
            get { return GetDependencyProperty<INVENTRY, string>(INVENTRYObjectProperty, ItemNumber); }
        }

		/// <summary>
		/// Only the factory that takes a CalibrationReference sets this field. Revision, Reference,
		/// Tolerance and every measurement built below are read through it.
		/// </summary>
		protected CalibrationReference _calibrationReference;
		public int? Revision 
		{
			get { return _calibrationReference.Revision; }
		}
		public string Reference

		{
			get { return _calibrationReference.Reference; }
		}

		public decimal? Tolerance
		{
			get { return _calibrationReference.Tolerance; }
		}
		
        protected CalibrationReference CalibrationReferenceProperty
		{
			get { return _calibrationReference; }
		}

		protected GaugeMeasurementAdder()
		{
			// Turns off CSLA's IEditableObject handling for this object.
			DisableIEditableObject = true;
		}

        public static GaugeMeasurementAdder Create(string p_strItemNumber)
        {
            // The count starts at 2, and CheckRules runs right away, so a missing Standard shows
            // up as broken before any user edits.
            GaugeMeasurementAdder newMeasurementAdder = new GaugeMeasurementAdder{ItemNumber = p_strItemNumber, NumberOfMeasurementsToCreate = 2};
            newMeasurementAdder.ValidationRules.CheckRules();
            return newMeasurementAdder;
        }

		public static GaugeMeasurementAdder Create(CalibrationReference p_calibrationReference)
		{
			GaugeMeasurementAdder newMeasurementAdder = null;
			
			// If the reference's parent is not an InventryGauge, no adder is built and the method
			// returns null, so callers must check the result.
			InventryGauge iGauge = p_calibrationReference.GetParent() as InventryGauge;
			if (iGauge != null)
			{
				newMeasurementAdder = new GaugeMeasurementAdder();
				newMeasurementAdder._calibrationReference = p_calibrationReference;
                newMeasurementAdder.ItemNumber = iGauge.ItemNumber;
                newMeasurementAdder.NumberOfMeasurementsToCreate = 2;
				newMeasurementAdder.ValidationRules.CheckRules();
			}
			return newMeasurementAdder;
		}

		public void AppendNewMeasurements()
		{
			// The rules make Standard non-null and the count 1..100, so the Standard.Value read
			// below cannot throw once this check passes.
			if (this.IsValid == false)
			{
				throw new Csla.WORMapper.Validation.ValidationExceptionEx(this);
			}
			// These values are read once before the loop, so every measurement in the run uses the
			// same precision, flag and step.
			int intPrecision = _calibrationReference.EffectivePrecision;
			bool bAppendSetPoint = AppendSetPoint;
			decimal decStandard = Standard.Value;
			int intNumberOfItems = NumberOfMeasurementsToCreate;
			decimal decIncrement = Increment;

			for (int i = 0; i < intNumberOfItems; i++)
			{
				GaugeMeasurement newMeasurement = _calibrationReference.GaugeMeasurementList.AddNew();
                newMeasurement = setDescription(intPrecision, bAppendSetPoint, decStandard, newMeasurement);
				newMeasurement.Units = Units;
				// A non-null ToleranceOverride wins. Otherwise the reference's own Tolerance is
				// used, which may also be null.
				newMeasurement.Tolerance = (ToleranceOverride != null) ?  ToleranceOverride : Tolerance;
				newMeasurement.Standard = decStandard;
				newMeasurement = setMinMaxValues(newMeasurement);
				// Each measurement gets the next standard in an arithmetic series. For example,
				// Standard 10, Increment 0.5 and a count of 3 give standards 10, 10.5 and 11. A
				// zero Increment repeats the same standard.
				decStandard += decIncrement;
			}
		}

        protected GaugeMeasurement setDescription(int p_intPrecision, bool p_bAppendSetPoint, decimal p_decStandard, GaugeMeasurement p_newMeasurement)
        {
            // A null Description becomes empty text, so with the flag set the result starts with a
            // space, for example " 10.50".
            p_newMeasurement.Description = Description ?? String.Empty;
            if (p_bAppendSetPoint)
            {
                // Builds a fixed-point format from the precision. Precision 2 gives "{0:F2}", so a
                // standard of 10.5 prints as "10.50", and a description of "Bore" becomes "Bore
                // 10.50".
                string strFormatString = "{0:F" + p_intPrecision.ToString() + "}";
                string strSetPoint = String.Format(strFormatString, p_decStandard);
                p_newMeasurement.Description = p_newMeasurement.Description + " " + strSetPoint;
            }
            return p_newMeasurement;
        }

		/// <summary>
		/// Sets the bounds as standard minus and plus the tolerance, for example 10 and 0.2 give
		/// 9.8 and 10.2. If the measurement has no tolerance, the reference's tolerance is used
		/// instead. If neither has one, both bounds equal the standard.
		/// </summary>
		public GaugeMeasurement setMinMaxValues(GaugeMeasurement p_newMeasurement)
		{
			if(p_newMeasurement.Tolerance.HasValue)
			{
				p_newMeasurement.MinValue = p_newMeasurement.Standard - p_newMeasurement.Tolerance;
				p_newMeasurement.MaxValue = p_newMeasurement.Standard + p_newMeasurement.Tolerance;
			}
			else if(CalibrationReferenceProperty.Tolerance != null)
			{
				p_newMeasurement.MinValue = p_newMeasurement.Standard - CalibrationReferenceProperty.Tolerance;
				p_newMeasurement.MaxValue = p_newMeasurement.Standard + CalibrationReferenceProperty.Tolerance;
			}
			else
			{
				p_newMeasurement.MinValue = p_newMeasurement.Standard;
				p_newMeasurement.MaxValue = p_newMeasurement.Standard;
			}
			return p_newMeasurement;
		}

    	protected int getPrecision()
    	{
			// A stored CertifyPrecision is used when present. Otherwise the value comes from
			// CalibrationReference.GetDefaultPrecision.
			byte? bytPrecision = CalibrationReferenceProperty.CertifyPrecision;
    		if(bytPrecision == null)
			{
				return CalibrationReference.GetDefaultPrecision();
			}
			return bytPrecision.GetValueOrDefault();
    	}

    	protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
            // Standard is nullable, so this rule reports it as broken while it is null.
            ValidationRules.AddRule(CustomRules.ValueRequiredForNullableField<decimal>, "Standard");
            // Together with the rule on the next line, this limits one call of
            // AppendNewMeasurements to between 1 and 100 new measurements.
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("NumberOfMeasurementsToCreate", 1));
			ValidationRules.AddRule(CommonRules.IntegerMaxValue, new CommonRules.IntegerMaxValueRuleArgs("NumberOfMeasurementsToCreate", 100));
		}
		#endregion
	}
}
