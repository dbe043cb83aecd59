using System;
using System.Collections.Generic;

namespace Torrira.DTS
{
    /// <summary>
    /// Assigns record and column positions to fields in list order, wrapping to a new record when
    /// the maximum record length is reached. It also checks whether the current selection allows
    /// this.
    /// </summary>
    public class ExtractionFieldCalculator
    {
        #region Private members

        /// <summary>
        /// Represents the different possible positioning of the field values
        /// </summary>
        private enum CalculationType
        {
            /// <summary>
            /// Every fields are selected
            /// </summary>
            Full,
            /// <summary>
            /// A portion of the fields are selected but not introductory fields
            /// </summary>
            Partial,
            /// <summary>
            /// A portion of the fields are selected including introductory fields
            /// </summary>
            PartialIntro,
            /// <summary>
            /// More than one serie of fields have been selected which cannot be interpreted
            /// </summary>
            MultiplePartial,
            /// <summary>
            /// The type of selection cannot be determined
            /// </summary>
            Unknow
        }

        /// <summary>
        /// State from a previous run must be cleared, because the Validate methods set up what
        /// Calculate uses afterwards.
        /// </summary>
        private void Reset()
        {
            partialStartingIndex = 0;
            partialEndingIndex = 0;
            partialStartingRecordNo = 1;
            partialStartingColumnPos = 0;
            repeatedLineIntroSize = 0;
            calculationType = CalculationType.Unknow;
        }

        #endregion

        /// <summary>
        /// Validates the given configuration will allow to calculate position values manually
        /// </summary>
        /// <param name="_extractionConfig">The extraction fields configuration to validate</param>
        /// <returns></returns>
        public bool ValidatePartial(ExtractionFieldsConfig _extractionConfig)
        {
            // A Validate method must run before Calculate, because it sets the type, the index
            // range and the starting point that CalculateFrom reads.
            Reset();
            calculationType = GetCalculationType(_extractionConfig);
            switch (calculationType)
            {
                case CalculationType.MultiplePartial:
                    {
                        throw new ExtractionFieldCalculatorException("##Dts_Error_CantCalculateMultipleSection##", CalculatorExceptionType.FatalError);
                    }
                case CalculationType.Full:
                    {
                        throw new ExtractionFieldCalculatorException("##Dts_Error_CantCalculateNoSelection##", CalculatorExceptionType.FatalError);
                    }
                case CalculationType.Unknow:
                    {
                        throw new ExtractionFieldCalculatorException("##Dts_Error_UnknowSelectionType##", CalculatorExceptionType.FatalError);
                    }
                default:
                    {
                        // Partial selections measure the header part from positions already set,
                        // not by adding up lengths.
                        CalculateRepeatedLineIntro(_extractionConfig, false);
                        if (_extractionConfig.RecordMaxLenght > 0 && repeatedLineIntroSize > _extractionConfig.RecordMaxLenght)
                        {
                            throw new ExtractionFieldCalculatorException("##Dts_Error_IntroSizeBiggerThanMaxLength##", CalculatorExceptionType.FatalError);
                        }
                        // A negative header size means the header fields have no positions yet. A
                        // plain partial selection cannot continue from that.
                        if (_extractionConfig.RecordMaxLenght > 0 && repeatedLineIntroSize < 0)
                        {
                            if (calculationType == CalculationType.Partial)
                            {
                                throw new ExtractionFieldCalculatorException("##Dts_Error_NeedIntroToBeCalculatedPartial##", CalculatorExceptionType.FatalError);
                            }
                        }
                        return ValidatePartialCalculation(_extractionConfig, _extractionConfig);
                    }
            }

        }

        /// <summary>
        /// Validates the given configuration will allow to calculate position values automatically
        /// </summary>
        /// <param name="_extractionConfig">The extraction fields configuration to validate</param>
        /// <returns></returns>
        public bool ValidateFull(ExtractionFieldsConfig _extractionConfig)
        {
            // A full calculation covers every field, from index 0 to Count-1.
            Reset();
            calculationType = CalculationType.Full;
            partialStartingIndex = 0;
            partialEndingIndex = _extractionConfig.Count - 1;
            CalculateRepeatedLineIntro(_extractionConfig, true);
            if (_extractionConfig.RecordMaxLenght > 0 && repeatedLineIntroSize > _extractionConfig.RecordMaxLenght)
            {
                throw new ExtractionFieldCalculatorException("##Dts_Error_IntroSizeBiggerThanMaxLength##", CalculatorExceptionType.FatalError);
            }

            foreach (ExtractionField field in _extractionConfig)
            {
                // Existing positions produce a warning exception, so the caller can ask before
                // overwriting them.
                if (field.RecordPosition > 0 || field.ColumnPosition > 0)
                {
                    throw new ExtractionFieldCalculatorException("##Dts_Error_GridContainValideValues##", CalculatorExceptionType.Warning);
                }
            }
            return true;
        }


        /// <summary>
        /// calculates the positions of the extraction fields
        /// partial calculation will consider the configuration already ordered and will determine
        /// portions that has been selected by the user. The method will determine if it can continue the sequence
        /// if possible the sequence will continue until it respects the number of columns.
        /// 
        /// Example:
        /// 
        /// Consider config1: intro(v1,v2)/fields(v3,v4)
        /// 
        /// select:
        /// 
        /// v3, v4
        /// 
        /// calculation:
        /// 
        /// v3 = 1
        /// v4 = 2
        /// 
        /// select:
        /// 
        /// v3, v4, v 5
        /// 
        /// calculation:
        /// 
        /// v3 = 1
        /// v4 = 2
        /// v5 = 3
        /// 
        /// select:
        /// 
        /// v3, v4, v 5, v6:
        /// 
        /// calculation:
        /// 
        /// v3 = 1
        /// v4 = 2
        /// v5 = 1/2/3 (if 1 = 3) or 3/1/2 (if 1 = 2)
        /// v6 = 2/v3/v4 or 3/v5/1 
        /// 
        /// select
        /// 
        /// v1, v2,
        /// 
        /// calculation:
        /// 
        /// v1 = 1
        /// v2 = 2
        /// 
        /// select
        /// 
        /// v1, v2, v3, v4
        /// 
        /// calculation:
        /// 
        /// v1 = 1
        /// v2 = 2
        /// v3 = 3
        /// v4 = 4
        /// 
        /// select
        /// 
        /// v1, v2, v3, v4, v5
        /// 
        /// calculation:
        /// 
        /// v1 = 1
        /// v2 = 2
        /// v3 = 3
        /// v4 = 4
        /// v5 = 1/2/3 (if 1 = 3) or 3/1/2 (if 1 = 2) or 4/5/v3 or 4/5/1
        /// 
        /// etc, etc, ...
        /// 
        /// </summary>
        /// <param name="_extractionConfig">The extraction fields configuration to purge</param>
        /// <param name="_extractionConfigAll">The extraction fields configuration to use as reference</param>
        /// <returns></returns>
        private bool ValidatePartialCalculation(IList<ExtractionField> _extractionConfig, ExtractionFieldsConfig _extractionConfigAll)
        {
            extractionConfig = _extractionConfigAll;
            // Continues the sequence straight after the field that comes before the selection.
            // That field must already have a column set.
            if (partialStartingIndex > 0)
            {
                ExtractionField tmp = _extractionConfig[partialStartingIndex - 1];
                if (tmp.ColumnPosition < 1)
                {
                    throw new ExtractionFieldCalculatorException("##Dts_Error_NoPreviousFieldValues##", CalculatorExceptionType.FatalError);
                }
                int tmpLenght = tmp.FieldLength;

                if (extractionConfig.OpenEndPosition == ConfigElements.OpenEndDisposition.InTheRecord)
                {
                    tmpLenght = tmp.GetFieldLenght(extractionConfig.OpenEndLenght);
                }

                partialStartingRecordNo = tmp.RecordPosition;
                // Column of the last character of the previous field. CalculateFrom starts one
                // column after it.
                partialStartingColumnPos = tmp.ColumnPosition + tmpLenght - 1;
            }
            else
            {
                partialStartingRecordNo = 1;
                partialStartingColumnPos = 0;
            }

            return true;
        }

        /// <summary>
        /// Determines the calculation type
        /// </summary>
        /// <param name="_extractionConfig"></param>
        /// <returns></returns>
        private CalculationType GetCalculationType(ExtractionFieldsConfig _extractionConfig)
        {
            // Counts runs of consecutive selected fields. One run gives a partial calculation,
            // several runs cannot be handled, and none means the full calculation.
            int portionCount = 0;
            int count = 0;
            int selected = 0;
            int selectedIntro = 0;
            bool wasSelected = false;

            // should take no selected fields following the last selected one into
            // consideration
            partialEndingIndex = _extractionConfig.Count - 1;

            foreach (ExtractionField exf in _extractionConfig)
            {
                if (exf.Selected)
                {
                    selected++;
                    if (exf.RecordPosition == 0)
                    {
                        selectedIntro++;
                    }

                    if (!wasSelected)
                    {
                        portionCount++;
                        // Records where each run starts, so with a single run this is where the
                        // selection begins.
                        partialStartingIndex = count;
                    }
                }
                else
                {
                    if (wasSelected)
                    {
                        // The end of the run is the field before the first unselected one. If the
                        // run reaches the end of the list, the default of Count-1 set earlier is
                        // kept.
                        partialEndingIndex = count - 1;
                    }
                }

                count++;
                wasSelected = exf.Selected;
            }

            if (portionCount == 0)
            {
                return CalculationType.Full;
            }
            else if (portionCount == 1)
            {
                if (selectedIntro != selected)
                {
                    return CalculationType.Partial;
                }
                else
                {
                    // Every selected field is a header field (record 0).
                    return CalculationType.PartialIntro;
                }
            }
            else if (portionCount > 1)
            {
                return CalculationType.MultiplePartial;
            }

            return CalculationType.Unknow;
        }

        /// <summary>
        /// Calculates the positions of an extraction fields configurations
        /// </summary>
        /// <param name="_extractionConfig">The extraction fields configuration to purge</param>
        /// <returns>the processed configuration</returns>
        public ExtractionFieldsConfig Calculate(ExtractionFieldsConfig _extractionConfig)
        {
            extractionConfig = _extractionConfig;

            if (extractionConfig == null)
            {
                throw new ExtractionFieldCalculatorException("##Dts_Error_InvalidConfiguration##", CalculatorExceptionType.FatalError);
            }

            try
            {
                CalculateFrom();
            }
            catch (ExtractionFieldCalculatorException ex)
            {
                // Rethrown so the calculator's own errors are not wrapped in the generic error
                // below, although the original stack trace is lost.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ExtractionFieldCalculatorException("##Dts_Error_GenericCalculateError##", CalculatorExceptionType.FatalError, ex);
            }
            return extractionConfig;
        }

        /// <summary>
        /// Calculates the length of the introductory section of a record
        /// </summary>
        /// <param name="_extractionConfig">The configuration to perform the calculation on</param>
        /// <param name="_ignoreColumnPosition">Determines whether column positions must be considered or not during the calculation</param>
        private void CalculateRepeatedLineIntro(ExtractionFieldsConfig _extractionConfig, bool _ignoreColumnPosition)
        {
            repeatedLineIntroSize = 0;

            // Full mode adds up the lengths of the header fields at the start of the list. For
            // example, lengths 10 and 5 give 15.
            if (_ignoreColumnPosition)
            {
                foreach (ExtractionField exf in _extractionConfig)
                {
                    int _displayLenght = exf.FieldLength;
                    if (_extractionConfig.OpenEndPosition == ConfigElements.OpenEndDisposition.InTheRecord)
                    {
                        _displayLenght = exf.GetFieldLenght(_extractionConfig.OpenEndLenght);
                    }

                    if (exf.RecordPosition == 0)
                    {
                        repeatedLineIntroSize += _displayLenght;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else
            {
                // Otherwise the header size is where the last leading header field ends. For
                // example, column 11 with length 5 gives 15.
                int lastIntroIndex = -1;
                for (int i = 0; i < _extractionConfig.Count; i++)
                {
                    if (_extractionConfig[i].RecordPosition == 0)
                    {
                        lastIntroIndex = i;
                    }
                    else
                    {
                        break;
                    }
                }

                if (lastIntroIndex > -1)
                {
                    ExtractionField exf = _extractionConfig[lastIntroIndex];

                    int _displayLenght = exf.FieldLength;
                    if (_extractionConfig.OpenEndPosition == ConfigElements.OpenEndDisposition.InTheRecord)
                    {
                        _displayLenght = exf.GetFieldLenght(_extractionConfig.OpenEndLenght);
                    }
                    repeatedLineIntroSize = exf.ColumnPosition + _displayLenght - 1;
                }
            }
        }

        /// <summary>
        /// The extraction fields configuration the calculation is performed on
        /// </summary>
        private ExtractionFieldsConfig extractionConfig;
        /// <summary>
        /// Determines the starting record position to begin the calculation
        /// </summary>
        private int partialStartingRecordNo = 1;
        /// <summary>
        /// Determines the calculation type of the calculation
        /// </summary>
        private CalculationType calculationType = CalculationType.Unknow;
        /// <summary>
        /// Catches the index in the _extractionConfigpassed as argument into the Calculate method,
        /// This index is the one in which a selection of fields begins.
        /// </summary>
        private int partialStartingIndex;
        /// <summary>
        /// Catches the index in the _extractionConfig passed as argument into the Calculate method,
        /// This index is the one in which a selection of fields ends.
        /// </summary>
        private int partialEndingIndex;
        /// <summary>
        /// Determines the starting column position to begin the calculation
        /// </summary>
        private int partialStartingColumnPos;
        /// <summary>
        /// Determines the length of the introductory portion for the fields present within the configuration
        /// </summary>
        private int repeatedLineIntroSize;

        /// <summary>
        /// Recalculates the field positions of the current configuration beginning at the posisitions determined by the config argument of the Calculate method.
        /// This function is also used to calculare the fields throughout the extraction fields configuration
        /// </summary>
        private void CalculateFrom()
        {
            int SynchroDataRecordNo = partialStartingRecordNo;
            int ColumnNoInRecord = 1;
            int repLine = repeatedLineIntroSize;

            if (calculationType != CalculationType.Full)
            {
                // A partial calculation starts one column after the end of the previous field.
                ColumnNoInRecord = partialStartingColumnPos + 1;
            }

            for (int i = partialStartingIndex; i <= partialEndingIndex; i++)
            {
                ExtractionField exf = this.extractionConfig[i];

                bool nextLine = false;

                // Header fields only exist when a maximum record length is set. Without one, every
                // field goes onto record 1.
                bool thisIntro = exf.RecordPosition == 0 && extractionConfig.RecordMaxLenght > 0;

                int _displayLenght = exf.FieldLength;
                if (extractionConfig.OpenEndPosition == ConfigElements.OpenEndDisposition.InTheRecord)
                {
                    _displayLenght = exf.GetFieldLenght(extractionConfig.OpenEndLenght);
                }

                if (extractionConfig.RecordMaxLenght > 0)
                {
                    if (thisIntro)
                    {
                        // Record 0 marks the header. The next data field will then move on to
                        // record 1, after the header columns.
                        SynchroDataRecordNo = 0;
                    }
                    else
                    {
                        // A field that would run past the maximum length moves to the next record,
                        // after the repeated header. For example, with a maximum of 80 and a
                        // header of 15, it restarts at column 16.
                        if (ColumnNoInRecord + _displayLenght > extractionConfig.RecordMaxLenght)
                        {
                            ColumnNoInRecord = repLine + 1;
                            SynchroDataRecordNo++;
                            nextLine = true;
                        }

                        // The first data field after the header starts record 1, just past the
                        // header.
                        if (SynchroDataRecordNo == 0)
                        {
                            ColumnNoInRecord = repLine + 1;
                            SynchroDataRecordNo++;
                            nextLine = true;
                        }
                    }
                }
                else
                {
                    SynchroDataRecordNo = 1;
                }

                exf.RecordPosition = SynchroDataRecordNo;
                exf.ColumnPosition = ColumnNoInRecord;
                ColumnNoInRecord += _displayLenght;

                if (nextLine)
                {
                    // A field that is too long even on a fresh line is only an error if more
                    // fields follow it.
                    bool mustGenerateMaxLengthWarning = ColumnNoInRecord > extractionConfig.RecordMaxLenght;
                    int nextIndex = i + 1;

                    if (mustGenerateMaxLengthWarning && nextIndex <= partialEndingIndex)
                    {
                        ExtractionField badField = this.extractionConfig[i];
                        throw new ExtractionFieldCalculatorException("##Dts_Error_MaxLengthLowerThanVariablePosition##[" + badField.DisplayName + "]", CalculatorExceptionType.FatalError);
                    }
                }
            }
        }

    }
}
