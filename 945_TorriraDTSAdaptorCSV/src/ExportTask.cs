using System;
using System.Text;
using System.IO;
using Torrira.Data;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader;
using Torrira.Business.Questionnaire;

namespace Torrira.DTS.Adaptor.CSV
{
    /// <summary>
    /// Writes one CSV row per call (or one row per respondent when it has no calls), matching the
    /// column order laid out by WriteHeader.
    /// </summary>
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        #region Consts

        /// <summary>
        /// Suffixe pour les réponses aux matrices
        /// </summary>
        private const string SUFFIXE_MATRICE = "R";
        /// <summary>
        /// Suffixe pour les réponses aux mentions
        /// </summary>
        private const string SUFFIXE_MENTION = "M";
        /// <summary>
        /// Prefixe des open-ends
        /// </summary>
        private const string PREFIXE_OPENENDS = "O_";

        /// <summary>
        /// Set to true to put all open-ends of a question in a single O_ column instead of one
        /// column per mention.
        /// </summary>
        private const string MERGEMULTIPLEOPENEND_PARAM = "MergeMultipleOpenEnd";
        private const string EXTRACTALLFIELDS_PARAM = "ExtractAllFields";
        #endregion

        #region Variables membres
        /// <summary>
        /// The field and end-of-line delimiters are turned into bytes with the chosen encoding each
        /// time they are written, so multi-byte encodings stay consistent.
        /// </summary>
        private string endOfLineDelimitor;
        private string fieldDelimitor;
        private string outputEncoding;
        private bool alwaysEncloseFields;
        private bool includeHeader;
        private bool includeOpenEnds;
        private bool mergeMultipleOpenEnd;

        /// <summary>
        /// Indique le besoin de prendre tous les champs (par défaut)
        /// </summary>
        private bool isExportAllFields;
        /// <summary>
        /// Liste des champs à extraire
        /// </summary>
        private DTSExportVariables desiredExportVariables;

        private DBQuestionnaire dBQuestionnaire;

        /// <summary>
        /// CSV encoding
        /// </summary>
        System.Text.Encoding encoder;

        /// <summary>
        /// Destination Stream
        /// </summary>
        private Stream outputStream;
        #endregion

        #region IDTSTask members
        #region Props
        public override string SupportedFormat
        {
            get
            {
                return "CSV";
            }
        }
        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get
            {
                return (DTSBaseExportTaskConfiguration)config;
            }
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// Exécution du travail de la tâche
        /// </summary>
        /// <param name="_sourceFileName">Fichier XML des réponses</param>
        /// <param name="_output">Flux de sortie</param>
        /// <param name="_config">Configuration du traitement</param>
        /// <param name="_observer">Observateur de progression de la tâche</param>
        public void Execute(string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            // The stream is kept in a field because the respondent callback writes to it during
            // Read.
            this.outputStream = _output;

            this.Initialize(_config, _observer);

            // Récupération de la configuration particulière à ce format
            fieldDelimitor = _config.GetStringParameter("FieldDelimitor", ",");
            // The encoding is stored by its web name; this is what CreateEncoder resolves and what
            // the UTF-8 BOM check compares against.
            outputEncoding = (_config.GetStringParameter("Encoding", System.Text.Encoding.Default.WebName));
            endOfLineDelimitor = _config.GetStringParameter("EOLDelimitor", "\r\n");
            // An empty end-of-line value would merge every row into one line, so it falls back to
            // CRLF.
            if (string.IsNullOrEmpty(endOfLineDelimitor))
                endOfLineDelimitor = "\r\n";
            alwaysEncloseFields = _config.GetBoolParameter("AlwaysEncloseFields", false);
            includeHeader = _config.GetBoolParameter("IncludeHeader", true);
            includeOpenEnds = _config.GetBoolParameter("IncludeOpenEnds", false);
            mergeMultipleOpenEnd = _config.GetBoolParameter(MERGEMULTIPLEOPENEND_PARAM, false);

            // Identification des variables à extraire
            isExportAllFields = _config.GetBoolParameter(EXTRACTALLFIELDS_PARAM, false);
            // With ExtractAllFields set, the configured variable list is ignored and every
            // variable is exported.
            if (isExportAllFields)
            {
                this.desiredExportVariables = GetAllVariables();
            }
            else
                this.desiredExportVariables = ExportTaskConfiguration.ExportVariables;

            try
            {
                // The encoder has to exist before anything is written, because every write goes
                // through strTb.
                this.CreateEncoder();

                // A BOM is only written when the name matches UTF-8's exact web name; other
                // spellings of the name get no BOM.
                if (outputEncoding == System.Text.Encoding.UTF8.WebName)
                    WriteBOM_UTF8(outputStream);

                // The questionnaire must be loaded before the header, because header columns for
                // questions are taken from its matrix and mention layout.
                dBQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_config.ProjectId);

                // Ecriture de l'en-tête
                if (this.includeHeader)
                    WriteHeader();

                #region Lecture de toutes les informations contenue dans le fichier XML
                DTSXMLReader respondentReader = new DTSXMLReader(_sourceFileName);
                // Rows are written from the callback as each respondent finishes parsing, so the
                // whole file is never held in memory.
                respondentReader.OnRespondentRead += new RespondentReadDelegate(OnReadRespondent);
                respondentReader.Read(this.observer);
                // On regarde si la lecture du fichier source s'est bien terminée
                if (respondentReader.Status == DTSXMLReader.DTSXMLReaderStatus.Finished)
                    observer.Success = true;
                else
                {
                    // On a failed read the stream is closed early; it is closed again after the
                    // try block, so Close can run twice.
                    this.outputStream.Close();
                    observer.Success = false;
                    observer.Error = new DTSTaskException(respondentReader.LastException.Message, respondentReader.LastException);
                }

                respondentReader.Close();
                #endregion
            }
            catch (Exception ex)
            {
                this.outputStream.Close();
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
            }
            finally
            {
                // Resets the state of a single run so a later Execute on the same instance starts
                // fresh.
                dBQuestionnaire = null;
                desiredExportVariables = null;
                encoder = null;
            }

            this.outputStream.Close();
            this.outputStream = null;

            // Progress is set to 100 on both success and failure, so callers have to read Success
            // to tell the outcomes apart.
            this.observer.TerminatedOn = DateTime.Now;
            this.observer.ProgressPercentage = 100;
        }

        /// <summary>
        /// Réception de la fin de lecture d'un répondant de la source de données
        /// </summary>
        /// <param name="_respondent">Répondant</param>
        private void OnReadRespondent(DTSXMLRespondent _respondent)
        {
            ExportRespondent(_respondent);
        }
        #endregion
        #endregion

        #region Ecriture du header
        /// <summary>
        /// Ecrit le header dans le flux de sortie
        /// </summary>
        private void WriteHeader()
        {
            // Each column written here has to match, in the same order, a field written by
            // ExportRespondent, or the rows will not line up with the header.
            byte[] csvFieldDelimitor = strTb(fieldDelimitor);

            byte[] csvEndOfLineDelimitor = strTb(endOfLineDelimitor);
            bool firstIteration = true;

            for (int i = 0; i < desiredExportVariables.Count; i++)
            {
                DTSExportVariable var = desiredExportVariables[i];
                // firstIteration stays true only for variable 0; WriteQuestionTypeHeader still
                // returns its own flag but that result is not used here.
                if (i > 0)
                {
                    firstIteration = false;
                }

                if (var is DTSExportSystemInformationVariable)
                {

                    if (!firstIteration)
                    {
                        outputStream.Write(csvFieldDelimitor, 0, csvFieldDelimitor.Length);
                    }
                    byte[] csvField = strTb(FormatDataForCsv(var.Name));
                    outputStream.Write(csvField, 0, csvField.Length);

                }
                else
                {
                    WriteQuestionTypeHeader(var, firstIteration);
                }
            }
            outputStream.Write(csvEndOfLineDelimitor, 0, csvEndOfLineDelimitor.Length);
        }

        /// <summary>
        /// Writes one header column per matrix cell. For example, a matrix question "Q1" gets one
        /// Q1 column for each index, each with the "R" suffix built by MatrixIndex.ToString.
        /// </summary>
        private void WriteQuestionTypeHeader(DTSExportVariable _var, bool _firstIteration)
        {
            DBQuestion dbQuestion = dBQuestionnaire.GetQuestionByAlias(_var.Name);

            // A variable that is missing from the questionnaire stops the whole export; it is not
            // skipped.
            if (dbQuestion == null)
                throw new Exception("Question '" + _var.Name + "' was not found in the questionnaire.");

            foreach (MatrixIndex index in new MatrixList(dbQuestion))
            {
                // A question that is not a matrix still goes through MatrixList once, and its
                // column takes the plain alias.
                if (dbQuestion.MatrixLength > 0)
                    _firstIteration = WriteHeaderColumn(dbQuestion, _firstIteration, dbQuestion.Alias + index.ToString(SUFFIXE_MATRICE, true));
                else // Question which is not a matrix
                    _firstIteration = WriteHeaderColumn(dbQuestion, _firstIteration, dbQuestion.Alias);
            }
        }

        /// <summary>
        /// Écrit le header d’une colonne spécifiée dans l’exportation CSV avec la gestion appropriée des sous-colonnes liées aux sous-questions en question ouverte.
        /// </summary>
        /// <param name="_dbQuestion">Objet DBQuestion contenant le modèle de questionnaire complet, qui transporte les informations pour les questions ouvertes.</param>
        /// <param name="_firstIteration">Indique si une colonne a déjà été écrite en spécifiant si l’on traite la première itération.</param>
        /// <param name="_columnName">Nom de la colonne spécifiée à exporter dans le CSV.</param>
        /// <returns>false, une colonne ayant été écrite</returns>
        private bool WriteHeaderColumn(DBQuestion _dbQuestion, bool _firstIteration, string _columnName)
        {
            byte[] csvFieldDelimitor = strTb(fieldDelimitor);

            if (!_firstIteration)
            {
                outputStream.Write(csvFieldDelimitor, 0, csvFieldDelimitor.Length);
            }
            _firstIteration = false;

            // Écriture de la colonne principale de la question dans le header
            byte[] csvField = strTb(FormatDataForCsv(_columnName));
            outputStream.Write(csvField, 0, csvField.Length);

            // Open-end columns come right after their code column. In separate mode with
            // MaxAnswers = 3 on Q2 this gives O_Q2M1, O_Q2M2 and O_Q2M3; in merged mode it gives
            // just O_Q2.
            if (includeOpenEnds && _dbQuestion.HasOpenEnds)
            {
                // Écriture de la colonne principale (O_) quand mergeMultipleOpenEnd est activé
                if (mergeMultipleOpenEnd)
                {
                    string mainOpenEndColumn = PREFIXE_OPENENDS + _columnName;
                    outputStream.Write(csvFieldDelimitor, 0, csvFieldDelimitor.Length);
                    csvField = strTb(FormatDataForCsv(mainOpenEndColumn));
                    outputStream.Write(csvField, 0, csvField.Length);
                }
                else
                {
                    // The number of columns comes from MaxAnswers, so data rows must loop over the
                    // same range to stay aligned.
                    for (int i = 1; i <= _dbQuestion.MaxAnswers; i++)
                    {
                        string _openEndColumn = PREFIXE_OPENENDS + _columnName + SUFFIXE_MENTION + i;
                        outputStream.Write(csvFieldDelimitor, 0, csvFieldDelimitor.Length);
                        csvField = strTb(FormatDataForCsv(_openEndColumn));
                        outputStream.Write(csvField, 0, csvField.Length);
                    }
                }
            }
            return _firstIteration;
        }
        #endregion

        #region Ecriture des données

        /// <summary>
        /// Extrait un répondant dans un fichier CSV.
        /// </summary>
        /// <param name="_respondent">Réponse XML.</param>
        public void ExportRespondent(DTSXMLRespondent _respondent)
        {
            // On exclut les répondants vides
            if (_respondent.Attributes.Count <= 0 && _respondent.QuestionResponses.Count <= 0)
            {
                return;
            }

            byte[] csvEndOfLineDelimitor = strTb(endOfLineDelimitor);

            bool useCalls = true;
            int callCount = _respondent.CallCount;
            // A respondent with no calls still gets one row; its system values come from
            // Attributes and not from per-call data.
            if (callCount == 0)
            {
                callCount = 1;
                useCalls = false;
            }

            // Call indexes start at 1.
            for (int callIndex = 1; callIndex <= callCount; callIndex++)
            {
                bool firstIteration = true;

                for (int i = 0; i < desiredExportVariables.Count; i++)
                {
                    DTSExportVariable var = desiredExportVariables[i];
                    if (var is DTSExportSystemInformationVariable)
                    {
                        firstIteration = WriteSystemVariable(_respondent, var, callIndex, useCalls, firstIteration);
                    }
                    else
                    {
                        firstIteration = WriteQuestionVariable(_respondent, var, callIndex, firstIteration);
                    }
                }
                outputStream.Write(csvEndOfLineDelimitor, 0, csvEndOfLineDelimitor.Length);
            }
        }

        private bool WriteSystemVariable(DTSXMLRespondent _respondent, DTSExportVariable _question, int _callIndex, bool _useCalls, bool _firstIteration)
        {
            // Écriture du délimiteur de champ
            byte[] csvFieldDelimitor = strTb(fieldDelimitor);
            if (!_firstIteration)
            {
                outputStream.Write(csvFieldDelimitor, 0, csvFieldDelimitor.Length);
            }
            _firstIteration = false;

            string fieldValue = "";
            if (_useCalls)
            {
                fieldValue = _respondent.GetValueForCall(_question, _callIndex);
                // Cuts the date down to its first 10 characters and removes the dashes, e.g.
                // "2020-03-15T10:00" becomes "20200315". Values shorter than 10 characters pass
                // through unchanged.
                if (_question is DTSExportVariableLastCallDate && fieldValue.Length >= 10) // No Format in exported Dates
                {
                    fieldValue = fieldValue.Substring(0, 10).Replace("-", "");
                }
            }
            else
            {
                // An attribute that is missing gives an empty field rather than an error, so the
                // row keeps its column count.
                if (_respondent.Attributes.ContainsKey(_question.Name))
                    fieldValue = _respondent.Attributes[_question.Name].Value;
            }
            byte[] csvField = strTb(FormatDataForCsv(fieldValue));
            outputStream.Write(csvField, 0, csvField.Length);
            return _firstIteration;
        }

        /// <summary>
        /// Ecrit la variable question
        /// </summary>
        private bool WriteQuestionVariable(DTSXMLRespondent _respondent, DTSExportVariable _question,
                                            int _callIndex, bool _firstIteration)
        {
            DBQuestion dbQuestion = dBQuestionnaire.GetQuestionByAlias(_question.Name);

            if (dbQuestion == null)
            {
                throw new Exception("Question '" + _question.Name + "' was not found in the questionnaire.");
            }

            foreach (MatrixIndex mind in new MatrixList(dbQuestion))
            {
                _firstIteration = WriteMatrixQuestionVariable(_respondent, _question, _firstIteration, _callIndex, dbQuestion, mind);
            }
            return _firstIteration;
        }

        /// <summary>
        /// The number of fields written here must equal the number of columns WriteHeaderColumn
        /// wrote for the same cell: a code field, then either one merged open-end field or
        /// MaxAnswers open-end fields.
        /// </summary>
        private bool WriteMatrixQuestionVariable(DTSXMLRespondent _respondent, DTSExportVariable _question, bool _firstIteration, int _callIndex,
                                                 DBQuestion _dbQuestion, MatrixIndex _matrixIndex)
        {
            // La réponse est présente : écriture ...
            string fieldValue = GetCodeValue(_dbQuestion, _respondent, _callIndex, _matrixIndex);

            byte[] csvFieldDelimitor = strTb(fieldDelimitor);
            if (!_firstIteration)
            {
                outputStream.Write(csvFieldDelimitor, 0, csvFieldDelimitor.Length);
            }
            _firstIteration = false;

            byte[] csvField = strTb(FormatDataForCsv(fieldValue));
            outputStream.Write(csvField, 0, csvField.Length);

            // Gestion open-end cases à cocher 
            if (includeOpenEnds && _dbQuestion.HasOpenEnds)
            {
                if (mergeMultipleOpenEnd)
                {
                    StringBuilder mergedOpenEndBuilder = new StringBuilder();

                    // Empty open-ends are dropped from the merge. Non-empty ones are joined with
                    // three spaces, and the end is trimmed.
                    for (int i = 1; i <= _dbQuestion.MaxAnswers; i++)
                    {
                        string openEndValue = "";

                        DTSXMLQuestionResponse responseCode = _respondent.GetQuestionResponse(_question.Name, _callIndex);

                        if (responseCode != null)
                        {
                            openEndValue = GetOpenEndValue(responseCode, _matrixIndex, i);
                        }

                        // Line breaks are changed to spaces so an open-end never spans more than
                        // one line in the file.
                        openEndValue = openEndValue.Replace("\r\n", " ");
                        openEndValue = openEndValue.Replace("\r", " ");
                        openEndValue = openEndValue.Replace("\n", " ");

                        // Ajouter la valeur de l'open-end seulement si elle n'est pas vide
                        if (openEndValue.Trim().Length > 0)
                        {
                            mergedOpenEndBuilder.Append(openEndValue + "   ");
                        }
                    }

                    // The merged field is always written, even when empty, to keep alignment with
                    // the header.
                    outputStream.Write(csvFieldDelimitor, 0, csvFieldDelimitor.Length);
                    csvField = strTb(FormatDataForCsv(mergedOpenEndBuilder.ToString().Trim()));
                    outputStream.Write(csvField, 0, csvField.Length);
                }
                else
                {
                    // Ecriture de chaque open-end
                    for (int i = 1; i <= _dbQuestion.MaxAnswers; i++)
                    {
                        string openEndValue = "";

                        DTSXMLQuestionResponse responseCode = _respondent.GetQuestionResponse(_question.Name, _callIndex);

                        if (responseCode != null)
                        {
                            openEndValue = GetOpenEndValue(responseCode, _matrixIndex, i);
                        }

                        openEndValue = openEndValue.Replace("\r\n", " ");
                        openEndValue = openEndValue.Replace("\r", " ");
                        openEndValue = openEndValue.Replace("\n", " ");

                        // Ecriture du dernier champ de la ligne avec son délimiteur de champ
                        outputStream.Write(csvFieldDelimitor, 0, csvFieldDelimitor.Length);
                        csvField = strTb(FormatDataForCsv(openEndValue));
                        outputStream.Write(csvField, 0, csvField.Length);
                    }
                }
            }
            return _firstIteration;
        }

        #endregion

        #region Classe statique privée exportant des méthodes de travail sur la grille de datas
        /// <summary>
        /// Retourne une valeur de question en faisant la concaténation des codes à cocher
        /// </summary>
        /// <param name="_dbQuestion">DBQuestion du questionnaire</param>
        /// <param name="_respondent">DTSXMLRespondent du XML contenant les données</param>
        /// <param name="_callIndex">Index du appel</param>
        /// <param name="_matrixIndex">Niveau matrice concernée</param>
        /// <returns>Valeur codée à cocher ou une chaîne vide si aucune réponse</returns>
        private static string GetCodeValue(DBQuestion _dbQuestion, DTSXMLRespondent _respondent, int _callIndex, MatrixIndex _matrixIndex)
        {
            string csvField = "";

            DTSXMLQuestionResponse responseCode = null;
            responseCode = _respondent.GetQuestionResponse(_dbQuestion.Alias, _callIndex);

            if (responseCode != null)
            {
                // A matrix index with no data gives an empty string. Multiple mentions are joined
                // with no separator.
                if (responseCode.Matrixs.ContainsKey(_matrixIndex.Value))
                {
                    // Réponse trouvée on écrit en convertissant Response => Code
                    foreach (DTSXMLMention mention in responseCode.Matrixs[_matrixIndex.Value].Mentions.Values)
                    {
                        // Cas particulier du tiret que l'on doit concaténer sur la longueur habituellement spécifiée en fonction du nombre de positions
                        // gérées pour la question. Mais seulement si la question n'est pas une question avec questions liées d'un certain niveau
                        if (IsDashSpecial(mention.RpsContent))
                        {
                            // ex cas réponse, simple : '      -'
                            return FormatDashSpecial(_dbQuestion.CodeWidth);
                        }
                        // For multi-answer or matrix questions, each code is padded or cut to
                        // CodeWidth so it can be split again by width. For example, with CodeWidth
                        // 3, codes "1" and "12" become "1  12 ". A single-answer question keeps
                        // the raw code.
                        if (_dbQuestion.MaxAnswers > 1 || _dbQuestion.MatrixLength > 0)
                            csvField += FormatField(mention.RpsContent, _dbQuestion.CodeWidth);
                        else
                            csvField += mention.RpsContent;
                    }
                }
            }
            return csvField;
        }

        /// <summary>
        /// Retourne la valeur d'un open-end 
        /// </summary>
        /// <param name="_response">DTSXMLQuestionResponse du XML contenant les données</param>
        /// <param name="_matrixIndex">Valeur de la matrice de l’index spécifié à valider dans la question.</param>
        /// <param name="_mentionIndex">Index de la mention spécifiée dans la question quand elle est de type à cocher.</param>
        /// <returns>open-end </returns>
        private static string GetOpenEndValue(DTSXMLQuestionResponse _response, MatrixIndex _matrixIndex, int _mentionIndex)
        {
            // Mention indexes start at 1, matching the loops in WriteMatrixQuestionVariable.
            if (_response.Matrixs.ContainsKey(_matrixIndex.Value))
            {
                if (_response.Matrixs[_matrixIndex.Value].Mentions.ContainsKey(_mentionIndex))
                {
                    return _response.Matrixs[_matrixIndex.Value].Mentions[_mentionIndex].RpsOpenEnd;
                }
            }
            return "";
        }
        #endregion

        #region Private / Protected
        /// <summary>
        /// Instantiate the CSV encoding
        /// </summary>
        private void CreateEncoder()
        {
            // Throws for an unknown encoding name; the catch in Execute then records the failure.
            encoder = System.Text.Encoding.GetEncoding(outputEncoding);
        }
        #endregion

        #region CSV Formatting tools

        private static string FormatField(string _value, int _fieldLength)
        {
            // A width of 0 or less means no cutting, and PadRight with that width leaves the value
            // as it is.
            if (_fieldLength > 0 && _value.Length > _fieldLength)
            {
                _value = _value.Substring(0, _fieldLength);
            }
            // Line-padding
            _value = _value.PadRight(_fieldLength);
            return _value;
        }

        /// <summary>
        /// For example, width 1 gives "-", width 2 gives "--", and any width of 3 or more gives
        /// "---".
        /// </summary>
        private static string FormatDashSpecial(int _fieldLength)
        {
            if (_fieldLength > 2)
            {
                return "---";
            }
            return "-".PadRight(_fieldLength, '-');
        }

        private static bool IsDashSpecial(string _value)
        {
            return (_value == "-");
        }

        private byte[] strTb(string _str)
        {
            return encoder.GetBytes(_str);
        }

        /// <summary>
        /// Formate une chaine pour le format CSV
        /// </summary>
        private string FormatDataForCsv(string _fieldValue)
        {
            // Valeur null
            if (_fieldValue == null)
            {
                if (this.alwaysEncloseFields)
                {
                    return "\"\"";
                }
                return "";
            }

            // cf. RFC 4180
            string delimitors = ",\"\n\r" + fieldDelimitor;

            // Si la valeurs contient l'un des caractères suivant il y aura un warning lors de l'ouverture du fichier dans excel.
            // retour chariot seul
            // fin de ligne Windows "\r\n" 
            // fin de ligne UNIX '\n'
            // " 
            // ,
            //  le séparateur spécifié
            if (_fieldValue.IndexOfAny(delimitors.ToCharArray()) != -1)
            {
                // Inner quotes are doubled, so a"b becomes "a""b".
                return "\"" + _fieldValue.Replace("\"", "\"\"") + "\"";
            }

            if (alwaysEncloseFields)
            {
                return "\"" + _fieldValue.Replace("\"", "\"\"") + "\"";
            }

            return _fieldValue;
        }
        #endregion
    }
}
