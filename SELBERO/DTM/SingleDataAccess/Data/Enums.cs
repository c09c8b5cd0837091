/*
 * Declares the FDT enumerations for single data access: data types, item error descriptions, item
 * kinds, item types and quality bits. All are plain int enums numbered from 0 in declaration
 * order.
 */
namespace SELBERO.DTM.SingleDataAccess.Data
{
    /// <summary>
    /// enum of FDT DataType
    /// </summary>
    public enum enumFDTDataType { Type_byte, Type_float, Type_double, Type_int, Type_unsigned, Type_enumerator, Type_bitEnumerator, Type_index, Type_ascii, Type_packedAscii, Type_password, Type_bitString, Type_hexString, Type_date, Type_time, Type_dateAndTime, Type_duration, Type_binary, Type_structured, Type_dtmSpecific }

    /// <summary>
    /// enum of FDT ItemErrorDescription
    /// </summary>
    public enum enumFDTItemErrorDescription { Type_dtmSpecific, Type_noLock, Type_notLongerValid, Type_outOfResources, Type_invalidValue }
    /// <summary>
    /// enum of FDT ItemKind
    /// </summary>
    public enum enumFDTItemKind { Type_alarm,Type_analogInput,Type_analogOutput,Type_computation,Type_contained,Type_correction,
                                        /// <summary>
                                        /// No explicit values are given, so each member's number is
                                        /// its position. Type_hart is 17 and Type_others 26, and
                                        /// inserting a member would shift every later number.
                                        /// </summary>
                                        Type_device,Type_diagnostic,Type_digitalInput,Type_digitalOutput,Type_discrete,Type_discreteInput,
                                        Type_discreteOutput,Type_dynamic,Type_frequency,Type_frequencyInput,Type_frequencyOutput,Type_hart,
                                        Type_input,Type_local,Type_localDisplay,Type_operate,Type_output,Type_sensorCorrection,Type_service,
                                        Type_tune,Type_others}
    /// <summary>
    /// FDTItemType
    /// </summary>
    public enum enumFDTItemType { Type_standard, Type_specific}
    /// <summary>
    /// FDTQualityBits
    /// </summary>
    public enum enumFDTQualityBits
    {
        /// <summary>
        /// Implicit numbering puts the bad codes at 0 to 8 (Type_badWaitingForInitialData is 8).
        /// </summary>
        Type_bad, Type_badConfigurationError, Type_badNotConnected, Type_badDeviceFailure, Type_badSensorFailure, Type_badLastKnownValue, Type_badCommFailure, Type_badOutOfService, Type_badWaitingForInitialData,
        /// <summary>
        /// The uncertain codes follow at 9 to 13.
        /// </summary>
        Type_uncertain, Type_uncertainLastUsableValue, Type_uncertainSensorNotAccurate, Type_uncertainEUExceeded, Type_uncertainSubNormal,
        /// <summary>
        /// Type_good is 14 and Type_goodLocalOverride is 15.
        /// </summary>
        Type_good, Type_goodLocalOverride
    }
}
