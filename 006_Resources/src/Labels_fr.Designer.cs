namespace Resources {
    using System;
    
    
    public partial class Labels_fr {
        
        /// <summary>
        ///   Looks up a localized string similar to SPSSSyntax.
        /// </summary>
        public static string SPSSSyntax {
            get {
                return ResourceManager.GetString("SPSSSyntax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version Spss.
        /// </summary>
        public static string SpssVersion {
            get {
                return ResourceManager.GetString("SpssVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fichier de Base d&apos;Accès Microsoft : .
        /// </summary>
        public static string SqlDatabaseFile {
            get {
                return ResourceManager.GetString("SqlDatabaseFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL.
        /// </summary>
        public static string SQLQuery {
            get {
                return ResourceManager.GetString("SQLQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serveur SQL.
        /// </summary>
        public static string SqlServer {
            get {
                return ResourceManager.GetString("SqlServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Résultat de SQL Server.
        /// </summary>
        public static string SQLServerResult {
            get {
                return ResourceManager.GetString("SQLServerResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requête SQL.
        /// </summary>
        public static string SQLStatement {
            get {
                return ResourceManager.GetString("SQLStatement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connexion SSL.
        /// </summary>
        public static string SSLConnection {
            get {
                return ResourceManager.GetString("SSLConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cartes de la pile.
        /// </summary>
        public static string StackCards {
            get {
                return ResourceManager.GetString("StackCards", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pistage de la pile.
        /// </summary>
        public static string StackTrace {
            get {
                return ResourceManager.GetString("StackTrace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard.
        /// </summary>
        public static string Standard {
            get {
                return ResourceManager.GetString("Standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ecart type.
        /// </summary>
        public static string StandardDeviation {
            get {
                return ResourceManager.GetString("StandardDeviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image Étoile.
        /// </summary>
        public static string StarImage {
            get {
                return ResourceManager.GetString("StarImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Commencer.
        /// </summary>
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bloc de Départ.
        /// </summary>
        public static string StartBlock {
            get {
                return ResourceManager.GetString("StartBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date de Départ.
        /// </summary>
        public static string StartDate {
            get {
                return ResourceManager.GetString("StartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date/Heure de Démarrage.
        /// </summary>
        public static string StartDateTime {
            get {
                return ResourceManager.GetString("StartDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Commencé.
        /// </summary>
        public static string Started {
            get {
                return ResourceManager.GetString("Started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enquête commencée.
        /// </summary>
        public static string StartedSurvey {
            get {
                return ResourceManager.GetString("StartedSurvey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Démarreur.
        /// </summary>
        public static string Starter {
            get {
                return ResourceManager.GetString("Starter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Commencer la numérotation des enquêtés à.
        /// </summary>
        public static string StartNumberingRespondentAt {
            get {
                return ResourceManager.GetString("StartNumberingRespondentAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URL de la Page de Démarrage.
        /// </summary>
        public static string StartPageURL {
            get {
                return ResourceManager.GetString("StartPageURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Démarrer un Projet.
        /// </summary>
        public static string StartProject {
            get {
                return ResourceManager.GetString("StartProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Question de Départ.
        /// </summary>
        public static string StartQuestion {
            get {
                return ResourceManager.GetString("StartQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Commence à.
        /// </summary>
        public static string StartsAt {
            get {
                return ResourceManager.GetString("StartsAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to À.
        /// </summary>
        public static string At {
            get {
                return ResourceManager.GetString("At", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Démarrer la Simulation.
        /// </summary>
        public static string StartSimulation {
            get {
                return ResourceManager.GetString("StartSimulation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Commencer l&apos;enquête.
        /// </summary>
        public static string StartSurvey {
            get {
                return ResourceManager.GetString("StartSurvey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Commence avec.
        /// </summary>
        public static string StartsWith {
            get {
                return ResourceManager.GetString("StartsWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to État.
        /// </summary>
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Numéro de Téléphone de la Station.
        /// </summary>
        public static string StationPhoneNumber {
            get {
                return ResourceManager.GetString("StationPhoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to État.
        /// </summary>
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arrêter.
        /// </summary>
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arrêté.
        /// </summary>
        public static string Stopped {
            get {
                return ResourceManager.GetString("Stopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arrêter le Projet.
        /// </summary>
        public static string StopProject {
            get {
                return ResourceManager.GetString("StopProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arrêter le Sondage.
        /// </summary>
        public static string StopSurvey {
            get {
                return ResourceManager.GetString("StopSurvey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arrêter l&apos; utilisation des choix.
        /// </summary>
        public static string StopUsingChoices {
            get {
                return ResourceManager.GetString("StopUsingChoices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Strata.
        /// </summary>
        public static string Strata {
            get {
                return ResourceManager.GetString("Strata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Strata.
        /// </summary>
        public static string Stratum {
            get {
                return ResourceManager.GetString("Stratum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barré.
        /// </summary>
        public static string StrikeThrough {
            get {
                return ResourceManager.GetString("StrikeThrough", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supprimer tous les Codes de Langage HTML des Étiquettes.
        /// </summary>
        public static string StripHtmlFromLabels {
            get {
                return ResourceManager.GetString("StripHtmlFromLabels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Structure.
        /// </summary>
        public static string Structure {
            get {
                return ResourceManager.GetString("Structure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Langue de l´Étude.
        /// </summary>
        public static string StudyLanguage {
            get {
                return ResourceManager.GetString("StudyLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Style.
        /// </summary>
        public static string Style {
            get {
                return ResourceManager.GetString("Style", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom du Style.
        /// </summary>
        public static string StyleName {
            get {
                return ResourceManager.GetString("StyleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sujet.
        /// </summary>
        public static string Subject {
            get {
                return ResourceManager.GetString("Subject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soumettre.
        /// </summary>
        public static string Submit {
            get {
                return ResourceManager.GetString("Submit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sous-ensemble.
        /// </summary>
        public static string Subset {
            get {
                return ResourceManager.GetString("Subset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abonné.
        /// </summary>
        public static string Subscriber {
            get {
                return ResourceManager.GetString("Subscriber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom de l&apos;Abonné.
        /// </summary>
        public static string SubscriberName {
            get {
                return ResourceManager.GetString("SubscriberName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type de Abonné.
        /// </summary>
        public static string SubscriberType {
            get {
                return ResourceManager.GetString("SubscriberType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Indice.
        /// </summary>
        public static string Subscript {
            get {
                return ResourceManager.GetString("Subscript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soustraire.
        /// </summary>
        public static string Subtract {
            get {
                return ResourceManager.GetString("Subtract", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Registered.
        /// </summary>
        public static string Succeeded {
            get {
                return ResourceManager.GetString("Succeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Résumé.
        /// </summary>
        public static string Summary {
            get {
                return ResourceManager.GetString("Summary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exposant.
        /// </summary>
        public static string Superscript {
            get {
                return ResourceManager.GetString("Superscript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sondage.
        /// </summary>
        public static string Survey {
            get {
                return ResourceManager.GetString("Survey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date d´expiration de l´accès au sondage.
        /// </summary>
        public static string SurveyAccessExpirationDate {
            get {
                return ResourceManager.GetString("SurveyAccessExpirationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filtre de données de l´enquête.
        /// </summary>
        public static string SurveyDataFilter {
            get {
                return ResourceManager.GetString("SurveyDataFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dossier de l´enquête.
        /// </summary>
        public static string SurveyFolder {
            get {
                return ResourceManager.GetString("SurveyFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom du Dossier de l´Enquête.
        /// </summary>
        public static string SurveyFolderName {
            get {
                return ResourceManager.GetString("SurveyFolderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Survey Distribution history.
        /// </summary>
        public static string SurveyHistory {
            get {
                return ResourceManager.GetString("SurveyHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Id de l´enquête.
        /// </summary>
        public static string SurveyId {
            get {
                return ResourceManager.GetString("SurveyId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Identifiant de l´enquête.
        /// </summary>
        public static string SurveyIdentifier {
            get {
                return ResourceManager.GetString("SurveyIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Éléments du sondage.
        /// </summary>
        public static string SurveyItems {
            get {
                return ResourceManager.GetString("SurveyItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lien de l´enquête.
        /// </summary>
        public static string SurveyLink {
            get {
                return ResourceManager.GetString("SurveyLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bouton du lien de l´enquête.
        /// </summary>
        public static string SurveyLinkButton {
            get {
                return ResourceManager.GetString("SurveyLinkButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom de l´enquête.
        /// </summary>
        public static string SurveyName {
            get {
                return ResourceManager.GetString("SurveyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barre de progression de l´enquête.
        /// </summary>
        public static string SurveyProgressBar {
            get {
                return ResourceManager.GetString("SurveyProgressBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Résultats de l´enquête.
        /// </summary>
        public static string SurveyResult {
            get {
                return ResourceManager.GetString("SurveyResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enquêtes.
        /// </summary>
        public static string Surveys {
            get {
                return ResourceManager.GetString("Surveys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Session de l´enquêtes.
        /// </summary>
        public static string SurveySessions {
            get {
                return ResourceManager.GetString("SurveySessions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to État de l´enquête.
        /// </summary>
        public static string SurveyStatus {
            get {
                return ResourceManager.GetString("SurveyStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URL du sondage.
        /// </summary>
        public static string SurveyURL {
            get {
                return ResourceManager.GetString("SurveyURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paramètres de l´URL de l´enquête.
        /// </summary>
        public static string SurveyURLParams {
            get {
                return ResourceManager.GetString("SurveyURLParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchroniser les Ids Cases.
        /// </summary>
        public static string SyncCaseIds {
            get {
                return ResourceManager.GetString("SyncCaseIds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultat de la synchronisation.
        /// </summary>
        public static string SynchResult {
            get {
                return ResourceManager.GetString("SynchResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchroniser.
        /// </summary>
        public static string Synchronize {
            get {
                return ResourceManager.GetString("Synchronize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronisé.
        /// </summary>
        public static string Synchronized {
            get {
                return ResourceManager.GetString("Synchronized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Données du panel de synchronisation.
        /// </summary>
        public static string SynchronizePanelData {
            get {
                return ResourceManager.GetString("SynchronizePanelData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronisation des données des panels pour tous les attributs.
        /// </summary>
        public static string SynchronizePanelDataAllAttributes {
            get {
                return ResourceManager.GetString("SynchronizePanelDataAllAttributes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronisation des données des panels seulement si la mise à jour automatique est activée.
        /// </summary>
        public static string SynchronizePanelDataOnlyAutoUpdateEnabled {
            get {
                return ResourceManager.GetString("SynchronizePanelDataOnlyAutoUpdateEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchroniser les Quotas.
        /// </summary>
        public static string SynchronizeQuotas {
            get {
                return ResourceManager.GetString("SynchronizeQuotas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchroniser avec Windows.
        /// </summary>
        public static string SynchronizeWithWindows {
            get {
                return ResourceManager.GetString("SynchronizeWithWindows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchroniser avec.
        /// </summary>
        public static string SynchronizeWith {
            get {
                return ResourceManager.GetString("SynchronizeWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Syntaxe.
        /// </summary>
        public static string Syntax {
            get {
                return ResourceManager.GetString("Syntax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Système.
        /// </summary>
        public static string System {
            get {
                return ResourceManager.GetString("System", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paramètres Système.
        /// </summary>
        public static string SystemVariables {
            get {
                return ResourceManager.GetString("SystemVariables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tab.
        /// </summary>
        public static string Tab {
            get {
                return ResourceManager.GetString("Tab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom de la Table.
        /// </summary>
        public static string TableName {
            get {
                return ResourceManager.GetString("TableName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Faire le Sondage.
        /// </summary>
        public static string TakeSurvey {
            get {
                return ResourceManager.GetString("TakeSurvey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temps de Parole.
        /// </summary>
        public static string TalkTime {
            get {
                return ResourceManager.GetString("TalkTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parler avec le Répondeur.
        /// </summary>
        public static string TalkToAnsweringMachine {
            get {
                return ResourceManager.GetString("TalkToAnsweringMachine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Niveau du Service Visé.
        /// </summary>
        public static string TargetServiceLevel {
            get {
                return ResourceManager.GetString("TargetServiceLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom de la Classe de Tâche.
        /// </summary>
        public static string TaskClassName {
            get {
                return ResourceManager.GetString("TaskClassName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execution History.
        /// </summary>
        public static string TaskHistory {
            get {
                return ResourceManager.GetString("TaskHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Id de la Tâche.
        /// </summary>
        public static string TaskId {
            get {
                return ResourceManager.GetString("TaskId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tasks execution history.
        /// </summary>
        public static string TasksHistory {
            get {
                return ResourceManager.GetString("TasksHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Titre de la tache.
        /// </summary>
        public static string TaskTitle {
            get {
                return ResourceManager.GetString("TaskTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prochaine exécution.
        /// </summary>
        public static string TaskWillRun {
            get {
                return ResourceManager.GetString("TaskWillRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modèle.
        /// </summary>
        public static string Template {
            get {
                return ResourceManager.GetString("Template", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Titre du Modèle.
        /// </summary>
        public static string TemplateTitle {
            get {
                return ResourceManager.GetString("TemplateTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terminer.
        /// </summary>
        public static string Terminate {
            get {
                return ResourceManager.GetString("Terminate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terminé le.
        /// </summary>
        public static string TerminatedOn {
            get {
                return ResourceManager.GetString("TerminatedOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terminer le Sondage.
        /// </summary>
        public static string TerminateSurvey {
            get {
                return ResourceManager.GetString("TerminateSurvey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action de Terminer le Sondage.
        /// </summary>
        public static string TerminateSurveyAction {
            get {
                return ResourceManager.GetString("TerminateSurveyAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action de Terminer le Résultat du Sondage.
        /// </summary>
        public static string TerminateSurveyActionDisposition {
            get {
                return ResourceManager.GetString("TerminateSurveyActionDisposition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message de Terminer le Sondage.
        /// </summary>
        public static string TerminateSurveyActionMessage {
            get {
                return ResourceManager.GetString("TerminateSurveyActionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adresse de Terminer le Sondage.
        /// </summary>
        public static string TerminateSurveyActionURL {
            get {
                return ResourceManager.GetString("TerminateSurveyActionURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action de Fin.
        /// </summary>
        public static string TerminationAction {
            get {
                return ResourceManager.GetString("TerminationAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message de Fin.
        /// </summary>
        public static string TerminationMessage {
            get {
                return ResourceManager.GetString("TerminationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tester la Connexion.
        /// </summary>
        public static string TestConnection {
            get {
                return ResourceManager.GetString("TestConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tester le Filtre.
        /// </summary>
        public static string TestFilter {
            get {
                return ResourceManager.GetString("TestFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tester le Sondage.
        /// </summary>
        public static string TestSurvey {
            get {
                return ResourceManager.GetString("TestSurvey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte.
        /// </summary>
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alignement du Texte.
        /// </summary>
        public static string TextAlignment {
            get {
                return ResourceManager.GetString("TextAlignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Boîte de Texte.
        /// </summary>
        public static string TextBox {
            get {
                return ResourceManager.GetString("TextBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contenu du Texte.
        /// </summary>
        public static string TextContent {
            get {
                return ResourceManager.GetString("TextContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format du Texte.
        /// </summary>
        public static string TextFormat {
            get {
                return ResourceManager.GetString("TextFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fichier Texte.
        /// </summary>
        public static string TextFile {
            get {
                return ResourceManager.GetString("TextFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The.
        /// </summary>
        public static string The {
            get {
                return ResourceManager.GetString("The", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thème.
        /// </summary>
        public static string Theme {
            get {
                return ResourceManager.GetString("Theme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message d´erreur du Thème.
        /// </summary>
        public static string Theme_ErrorMessage {
            get {
                return ResourceManager.GetString("Theme_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Titre de la Page du Thème.
        /// </summary>
        public static string Theme_PageTitle {
            get {
                return ResourceManager.GetString("Theme_PageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alors.
        /// </summary>
        public static string Then {
            get {
                return ResourceManager.GetString("Then", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ce mois.
        /// </summary>
        public static string ThisMonth {
            get {
                return ResourceManager.GetString("ThisMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cete Semaine.
        /// </summary>
        public static string ThisWeek {
            get {
                return ResourceManager.GetString("ThisWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seuil.
        /// </summary>
        public static string Threshold {
            get {
                return ResourceManager.GetString("Threshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hôre.
        /// </summary>
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to hh:mm (h:mm pour la 12&apos;ème).
        /// </summary>
        public static string TimeFormat {
            get {
                return ResourceManager.GetString("TimeFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Créneau Horaire.
        /// </summary>
        public static string TimeSlot {
            get {
                return ResourceManager.GetString("TimeSlot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Créneaux Horaires.
        /// </summary>
        public static string TimeSlots {
            get {
                return ResourceManager.GetString("TimeSlots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compteur de Créneau Horaire.
        /// </summary>
        public static string TimeSlotCounter {
            get {
                return ResourceManager.GetString("TimeSlotCounter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to État du Créneau Horaire.
        /// </summary>
        public static string TimeSlotStatus {
            get {
                return ResourceManager.GetString("TimeSlotStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuseau Horaire.
        /// </summary>
        public static string TimeZone {
            get {
                return ResourceManager.GetString("TimeZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuseaux Horaires.
        /// </summary>
        public static string TimeZones {
            get {
                return ResourceManager.GetString("TimeZones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Titre.
        /// </summary>
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to À.
        /// </summary>
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aujourd&apos;hui.
        /// </summary>
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Faire.
        /// </summary>
        public static string ToDo {
            get {
                return ResourceManager.GetString("ToDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basculer le Filtre Avancé.
        /// </summary>
        public static string ToggleAdvancedFilter {
            get {
                return ResourceManager.GetString("ToggleAdvancedFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basculer l´Edition Multi-enregistrements.
        /// </summary>
        public static string ToggleMultiEdit {
            get {
                return ResourceManager.GetString("ToggleMultiEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Boîte à Outils.
        /// </summary>
        public static string Toolbox {
            get {
                return ResourceManager.GetString("Toolbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte d´Assistance.
        /// </summary>
        public static string Tooltip {
            get {
                return ResourceManager.GetString("Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Textes d´Assistance.
        /// </summary>
        public static string Tooltips {
            get {
                return ResourceManager.GetString("Tooltips", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Haut.
        /// </summary>
        public static string Top {
            get {
                return ResourceManager.GetString("Top", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Centré En Haut.
        /// </summary>
        public static string TopCenter {
            get {
                return ResourceManager.GetString("TopCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to En Haut et À Gauche.
        /// </summary>
        public static string TopLeft {
            get {
                return ResourceManager.GetString("TopLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to En Haut et À Droite.
        /// </summary>
        public static string TopRight {
            get {
                return ResourceManager.GetString("TopRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total.
        /// </summary>
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total des Rebonds.
        /// </summary>
        public static string TotalBounced {
            get {
                return ResourceManager.GetString("TotalBounced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total des Dossiers.
        /// </summary>
        public static string TotalCases {
            get {
                return ResourceManager.GetString("TotalCases", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total des Jours.
        /// </summary>
        public static string TotalDays {
            get {
                return ResourceManager.GetString("TotalDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Durée Totale en Secondes.
        /// </summary>
        public static string TotalDurationSec {
            get {
                return ResourceManager.GetString("TotalDurationSec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invitations Totales.
        /// </summary>
        public static string TotalInvitations {
            get {
                return ResourceManager.GetString("TotalInvitations", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invitations Email Totales.
        /// </summary>
        public static string TotalEmailInvitations {
            get {
                return ResourceManager.GetString("TotalEmailInvitations", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invitations SMS Totales.
        /// </summary>
        public static string TotalSmsInvitations {
            get {
                return ResourceManager.GetString("TotalSmsInvitations", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Respondents Traités au total.
        /// </summary>
        public static string TotalProcessedRespondents {
            get {
                return ResourceManager.GetString("TotalProcessedRespondents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total de la Réponse.
        /// </summary>
        public static string TotalResponses {
            get {
                return ResourceManager.GetString("TotalResponses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total de l´Échantillon.
        /// </summary>
        public static string TotalSample {
            get {
                return ResourceManager.GetString("TotalSample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Envoyé.
        /// </summary>
        public static string TotalSent {
            get {
                return ResourceManager.GetString("TotalSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom de la Variable de Durée Totale.
        /// </summary>
        public static string TotalTimeVariableName {
            get {
                return ResourceManager.GetString("TotalTimeVariableName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Suivre Tout.
        /// </summary>
        public static string TrackAll {
            get {
                return ResourceManager.GetString("TrackAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variables de Suivis.
        /// </summary>
        public static string TrackVariables {
            get {
                return ResourceManager.GetString("TrackVariables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transférer.
        /// </summary>
        public static string Transfer {
            get {
                return ResourceManager.GetString("Transfer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script de l&apos;IVR de Transfert sur Réponse.
        /// </summary>
        public static string TransferOnAnsIVRScriptName {
            get {
                return ResourceManager.GetString("TransferOnAnsIVRScriptName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script IVR de Transfer sur Réponse si Machine.
        /// </summary>
        public static string TransferOnAnsMachineIVRScriptName {
            get {
                return ResourceManager.GetString("TransferOnAnsMachineIVRScriptName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script de l&apos;IVR de Transfert sur Déconnexion.
        /// </summary>
        public static string TransferOnDropIVRScriptName {
            get {
                return ResourceManager.GetString("TransferOnDropIVRScriptName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Traduire.
        /// </summary>
        public static string Translate {
            get {
                return ResourceManager.GetString("Translate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bouton de retour.
        /// </summary>
        public static string TranslateTheme_BackButton {
            get {
                return ResourceManager.GetString("TranslateTheme_BackButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image du bouton retour survolé.
        /// </summary>
        public static string TranslateTheme_BackButtonHoverImage {
            get {
                return ResourceManager.GetString("TranslateTheme_BackButtonHoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image du bouton de retour.
        /// </summary>
        public static string TranslateTheme_BackButtonImage {
            get {
                return ResourceManager.GetString("TranslateTheme_BackButtonImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte du bouton de retour.
        /// </summary>
        public static string TranslateTheme_BackButtonText {
            get {
                return ResourceManager.GetString("TranslateTheme_BackButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infobulle de retour.
        /// </summary>
        public static string TranslateTheme_BackTooltip {
            get {
                return ResourceManager.GetString("TranslateTheme_BackTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte de l&apos;infobulle de retour.
        /// </summary>
        public static string TranslateTheme_BackTooltipText {
            get {
                return ResourceManager.GetString("TranslateTheme_BackTooltipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image de la case à cocher.
        /// </summary>
        public static string TranslateTheme_CheckBoxImage {
            get {
                return ResourceManager.GetString("TranslateTheme_CheckBoxImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image de la case à cocher sélectionnée.
        /// </summary>
        public static string TranslateTheme_CheckBoxSelectedImage {
            get {
                return ResourceManager.GetString("TranslateTheme_CheckBoxSelectedImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte de la liste déroulante de réponse vide.
        /// </summary>
        public static string TranslateTheme_DropdownEmptyAnswer {
            get {
                return ResourceManager.GetString("TranslateTheme_DropdownEmptyAnswer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte de la liste déroulante de réponse vide.
        /// </summary>
        public static string TranslateTheme_DropdownEmptyAnswerText {
            get {
                return ResourceManager.GetString("TranslateTheme_DropdownEmptyAnswerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message d&apos;erreur.
        /// </summary>
        public static string TranslateTheme_ErrorMessage {
            get {
                return ResourceManager.GetString("TranslateTheme_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image du message d&apos;erreur.
        /// </summary>
        public static string TranslateTheme_ErrorMessageImage {
            get {
                return ResourceManager.GetString("TranslateTheme_ErrorMessageImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte du message d&apos;erreur.
        /// </summary>
        public static string TranslateTheme_ErrorMessageText {
            get {
                return ResourceManager.GetString("TranslateTheme_ErrorMessageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sélecteur de Langue.
        /// </summary>
        public static string TranslateTheme_LanguageSelector {
            get {
                return ResourceManager.GetString("TranslateTheme_LanguageSelector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte du sélecteur de langue.
        /// </summary>
        public static string TranslateTheme_LanguageSelectorText {
            get {
                return ResourceManager.GetString("TranslateTheme_LanguageSelectorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bouton suivant.
        /// </summary>
        public static string TranslateTheme_NextButton {
            get {
                return ResourceManager.GetString("TranslateTheme_NextButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image du bouton suivant survolé.
        /// </summary>
        public static string TranslateTheme_NextButtonHoverImage {
            get {
                return ResourceManager.GetString("TranslateTheme_NextButtonHoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image du bouton suivant.
        /// </summary>
        public static string TranslateTheme_NextButtonImage {
            get {
                return ResourceManager.GetString("TranslateTheme_NextButtonImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte du bouton suivant.
        /// </summary>
        public static string TranslateTheme_NextButtonText {
            get {
                return ResourceManager.GetString("TranslateTheme_NextButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infobulle suivante.
        /// </summary>
        public static string TranslateTheme_NextTooltip {
            get {
                return ResourceManager.GetString("TranslateTheme_NextTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte de l&apos;infobulle suivante.
        /// </summary>
        public static string TranslateTheme_NextTooltipText {
            get {
                return ResourceManager.GetString("TranslateTheme_NextTooltipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page de fond.
        /// </summary>
        public static string TranslateTheme_PageBackground {
            get {
                return ResourceManager.GetString("TranslateTheme_PageBackground", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pied de page de la Page.
        /// </summary>
        public static string TranslateTheme_PageFooter {
            get {
                return ResourceManager.GetString("TranslateTheme_PageFooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte du pied de page de la page.
        /// </summary>
        public static string TranslateTheme_PageFooterText {
            get {
                return ResourceManager.GetString("TranslateTheme_PageFooterText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to En-tête de page.
        /// </summary>
        public static string TranslateTheme_PageHeader {
            get {
                return ResourceManager.GetString("TranslateTheme_PageHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte de l&apos;en-tête de page.
        /// </summary>
        public static string TranslateTheme_PageHeaderText {
            get {
                return ResourceManager.GetString("TranslateTheme_PageHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Titre de la page.
        /// </summary>
        public static string TranslateTheme_PageTitle {
            get {
                return ResourceManager.GetString("TranslateTheme_PageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte du titre de la page.
        /// </summary>
        public static string TranslateTheme_PageTitleText {
            get {
                return ResourceManager.GetString("TranslateTheme_PageTitleText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Progression.
        /// </summary>
        public static string TranslateTheme_Progress {
            get {
                return ResourceManager.GetString("TranslateTheme_Progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image de fond de la barre de progression.
        /// </summary>
        public static string TranslateTheme_ProgressBackgroundImage {
            get {
                return ResourceManager.GetString("TranslateTheme_ProgressBackgroundImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte de la barre de progression.
        /// </summary>
        public static string TranslateTheme_ProgressText {
            get {
                return ResourceManager.GetString("TranslateTheme_ProgressText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte de la barre de progression.
        /// </summary>
        public static string TranslateTheme_ProgressText1 {
            get {
                return ResourceManager.GetString("TranslateTheme_ProgressText1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fond de la question.
        /// </summary>
        public static string TranslateTheme_QuestionBackground {
            get {
                return ResourceManager.GetString("TranslateTheme_QuestionBackground", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bloc de question.
        /// </summary>
        public static string TranslateTheme_QuestionBlock {
            get {
                return ResourceManager.GetString("TranslateTheme_QuestionBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image de fond du texte de la question.
        /// </summary>
        public static string TranslateTheme_QuestionTextBackgroundImage {
            get {
                return ResourceManager.GetString("TranslateTheme_QuestionTextBackgroundImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bouton Quitter.
        /// </summary>
        public static string TranslateTheme_QuitButton {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image du bouton Quitter survolée.
        /// </summary>
        public static string TranslateTheme_QuitButtonHoverImage {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitButtonHoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image du bouton Quitter.
        /// </summary>
        public static string TranslateTheme_QuitButtonImage {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitButtonImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte du bouton Quitter.
        /// </summary>
        public static string TranslateTheme_QuitButtonText {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infobulle Quitter.
        /// </summary>
        public static string TranslateTheme_QuitTooltip {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte de l&apos;infobulle Quitter.
        /// </summary>
        public static string TranslateTheme_QuitTooltipText {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitTooltipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image du bouton radio.
        /// </summary>
        public static string TranslateTheme_RadioButtonImage {
            get {
                return ResourceManager.GetString("TranslateTheme_RadioButtonImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image du bouton radio sélectionné.
        /// </summary>
        public static string TranslateTheme_RadioButtonSelectedImage {
            get {
                return ResourceManager.GetString("TranslateTheme_RadioButtonSelectedImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Libellé du raccourci.
        /// </summary>
        public static string TranslateTheme_ShortcutLabel {
            get {
                return ResourceManager.GetString("TranslateTheme_ShortcutLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slider : Pas de réponse.
        /// </summary>
        public static string TranslateTheme_SliderNoAnswer {
            get {
                return ResourceManager.GetString("TranslateTheme_SliderNoAnswer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte du Slider pas de réponse.
        /// </summary>
        public static string TranslateTheme_SliderNoAnswerText {
            get {
                return ResourceManager.GetString("TranslateTheme_SliderNoAnswerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Effacer la note.
        /// </summary>
        public static string TranslateTheme_StarRatingClearRating {
            get {
                return ResourceManager.GetString("TranslateTheme_StarRatingClearRating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to image de fond pour supprimer la note du rating d&apos;étoiles.
        /// </summary>
        public static string TranslateTheme_StarRatingClearRatingHoverImage {
            get {
                return ResourceManager.GetString("TranslateTheme_StarRatingClearRatingHoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image d´étoile plein.
        /// </summary>
        public static string TranslateTheme_StarRatingHighlightedImage {
            get {
                return ResourceManager.GetString("TranslateTheme_StarRatingHighlightedImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image d´étoile vide.
        /// </summary>
        public static string TranslateTheme_StarRatingImage {
            get {
                return ResourceManager.GetString("TranslateTheme_StarRatingImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image d´étoile sélectionné.
        /// </summary>
        public static string TranslateTheme_StarRatingSelectedImage {
            get {
                return ResourceManager.GetString("TranslateTheme_StarRatingSelectedImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bouton Soumettre.
        /// </summary>
        public static string TranslateTheme_SubmitButton {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image du bouton soumettre survolé.
        /// </summary>
        public static string TranslateTheme_SubmitButtonHoverImage {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitButtonHoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image du bouton soumettre.
        /// </summary>
        public static string TranslateTheme_SubmitButtonImage {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitButtonImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte du bouton soumettre.
        /// </summary>
        public static string TranslateTheme_SubmitButtonText {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infobulle Soumettre.
        /// </summary>
        public static string TranslateTheme_SubmitTooltip {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texte de l&apos;infobulle soumettre.
        /// </summary>
        public static string TranslateTheme_SubmitTooltipText {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitTooltipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Traiter la Composante de l´Heure Séparément.
        /// </summary>
        public static string TreatDateTimeSeperately {
            get {
                return ResourceManager.GetString("TreatDateTimeSeperately", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TripleS.
        /// </summary>
        public static string TripleS {
            get {
                return ResourceManager.GetString("TripleS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TripleS XML.
        /// </summary>
        public static string TripleSXML {
            get {
                return ResourceManager.GetString("TripleSXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchroniser.
        /// </summary>
        public static string TsSynchronize {
            get {
                return ResourceManager.GetString("TsSynchronize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tweet.
        /// </summary>
        public static string Tweet {
            get {
                return ResourceManager.GetString("Tweet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gazouillis.
        /// </summary>
        public static string Twitter {
            get {
                return ResourceManager.GetString("Twitter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compte Twitter.
        /// </summary>
        public static string TwitterAccount {
            get {
                return ResourceManager.GetString("TwitterAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distribution Twitter.
        /// </summary>
        public static string TwitterDistribution {
            get {
                return ResourceManager.GetString("TwitterDistribution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Désattribuer.
        /// </summary>
        public static string Unassign {
            get {
                return ResourceManager.GetString("Unassign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non assigné.
        /// </summary>
        public static string Unassigned {
            get {
                return ResourceManager.GetString("Unassigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Utilisateurs non assignés.
        /// </summary>
        public static string UnassignedUsers {
            get {
                return ResourceManager.GetString("UnassignedUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non Livré.
        /// </summary>
        public static string Undelivered {
            get {
                return ResourceManager.GetString("Undelivered", resourceCulture);
            }
        }
    }
}
