using System;
using System.IO;
using System.Data;

using Melleren.Common;
using Melleren.Framework;
using Melleren.DataExchange;

namespace Melleren.DefaultExport
{
    /// <summary>
    /// Finds or creates the export definition for the standard yearly operations log in a plant
    /// document. The plant document must be a PlantDocumentData, because every lookup casts it to
    /// one.
    /// </summary>
    class OperationsLog
    {
        public const string ExportDefinitionName = "Standard-Betriebsprotokoll";
        /// <summary>
        /// The first line of a definition's Description marks it as the standard definition.
        /// Lookups match this prefix followed by Environment.NewLine, so the prefix has to fill
        /// that whole first line.
        /// </summary>
        public const string DescPrefix = ExportDefinitionName;
        public const string DescRemark = "Diese Exportdefinition wird für den Export von Betriebsdaten in das Standard-Betriebsprotokoll (*.xls) verwendet. Die Kennzeichnung in der ersten Zeile legt diese Definition als Standard für den Standard-Betriebsprotokoll-Export fest.";

        /// <summary>
        /// The %TemplatePath% placeholder is stored as it stands. This class does not expand it.
        /// </summary>
        const string TemplateFile = @"%TemplatePath%\Standardbetriebsprotokoll_Quelle_alle.xls";
        public const string DestinationFile = "Standardbetriebsprotokoll.xls";

        Melleren.Facade.PlantDocument m_PlantDoc = null;

        /// <summary>
        /// Each entry is "source TAB target", for example "Q_Zu\tteDAB_Export$I". The source may
        /// combine several values with "+". The target names a sheet and column. An entry without a
        /// tab is skipped.
        /// </summary>
        string[] RefList = new string[] 
		{   "Ver_Klaerw	teDAB_Export$C" //Klärwerksverbund
		    ,"Wetter	teDAB_Export$D" //Darstellung des Wetters
			,"T_Luftmin	teDAB_Export$E" //Lufttemperatur - min
			,"T_Luftmax	teDAB_Export$F" //Lufttemperatur - max
			,"Q_ueb_FaekalS	teDAB_Export$G" //Nicht gesondert aufgeführt
			,"Q_ueb_Fett + Q_ueb_FremdS + Q_ueb_Bioabfall + Q_ueb_Sonst	teDAB_Export$H" //Nicht gesondert aufgeführt
			,"Q_Zu	teDAB_Export$I" //Wassermenge - zufließend
			,"pH_min_Zu	teDAB_Export$J" //pH-Wert - Zulauf - min
			,"pH_max_Zu	teDAB_Export$K" //pH-Wert - Zulauf - max
			,"AbsSt_Zu	teDAB_Export$L" //Abfiltrierbare Stoffe - Zulauf
			,"BSB_Zu	teDAB_Export$M" //BSB5 - Zulauf
			,"CSB_Zu	teDAB_Export$N" //CSB - Zulauf
			,"TOC_Zu	teDAB_Export$O" //TOC - Zulauf
			,"GesN_Zu	teDAB_Export$P" //Gesamt-N - Zulauf
			,"GesP_Zu	teDAB_Export$Q" //Gesamt-P - Zulauf
			,"BSB_F_d_Zu	teDAB_Export$R" //BSB5-Fracht - Zulauf
			,"CSB_F_d_Zu	teDAB_Export$S" //CSB-Fracht - Zulauf
			,"TOC_F_d_Zu	teDAB_Export$T" //TOC-Fracht - Zulauf
			,"GesN_F_d_Zu	teDAB_Export$U" //Gesamt-N-Fracht- Zulauf
			,"GesP_F_d_Zu	teDAB_Export$V" //Gesamt-P-Fracht - Zulauf
			,"Q_Ab	teDAB_Export$W" //Gesamt-Ablaufmenge
			,"T_Ab	teDAB_Export$X" //Wassertemperatur - Ablauf
            ,"pH_min_Ab	teDAB_Export$Y" //pH-Wert - Ablauf
			,"AbsSt_Ab	teDAB_Export$Z" //Abfiltrierbare Stoffe - Ablauf
			,"BSB_Ab	teDAB_Export$AA" //BSB5 - Ablauf
			,"eta_BSB	teDAB_Export$AB" //BSB5 - Fracht - Eliminationsrate
			,"CSB_Ab	teDAB_Export$AC" //CSB - Ablauf
			,"eta_CSB	teDAB_Export$AD" //CSB - Fracht - Eliminationsrate
			,"TOC_Ab	teDAB_Export$AE" //TOC - Ablauf
			,"eta_TOC	teDAB_Export$AF" //TOC - Fracht - Eliminationsrate
			,"NH4N_Ab	teDAB_Export$AG" //Ammonium-N - Ablauf
			,"NO3N_Ab	teDAB_Export$AH" //Nitrat-N - Ablauf
			,"GesN_Ab	teDAB_Export$AI" //Gesamt-N - Ablauf
			,"eta_GesN_T	teDAB_Export$AJ" //Gesamt-N - Fracht - Eliminationsrate
			,"GesP_Ab	teDAB_Export$AK" //Gesamt- Ablauf
			,"Truebung_Ab	teDAB_Export$AL" //Trübung - Ablauf
			,"BSB_F_d_Ab	teDAB_Export$AM" //BSB5-Fracht - Ablauf
			,"CSB_F_d_Ab	teDAB_Export$AN" //CSB-Fracht - Ablauf
			,"TOC_F_d_Ab	teDAB_Export$AO" //TOC-Fracht - Ablauf
			,"NH4N_F_d_Ab	teDAB_Export$AP" //Ammonium-N-Fracht - Ablauf
			,"NO3N_F_d_Ab	teDAB_Export$AQ" //Nitrat-N-Fracht- Ablauf
			,"GesN_F_d_Ab	teDAB_Export$AR" //Gesamt-N-Fracht - Ablauf
			,"GesP_F_d_Ab	teDAB_Export$AS" //Gesamt-P-Fracht - Ablauf
			,"m_RG	teDAB_Export$AT" //DMW Rechengut
			,"m_SG	teDAB_Export$AU" //DMW Sandfanggut
			,"Q_PS	teDAB_Export$AV" //Primärschlammmenge (tGesamt)
			,"TS_PS	teDAB_Export$AW" //Primärschlamm (oTS/DM)
			,"Q_h_max_BB	teDAB_Export$AX" //max tägliche Beschickungsmenge - SÜ-Behälter
			,"Q_h_min_BB	teDAB_Export$AY" //min tägliche Beschickungsmenge - SÜ-Behälter
			,"AbsSt_BB_Zu	teDAB_Export$AZ" //AFS - SÜ-Behälter - Zulauf
			,"BSB_BB_Zu	teDAB_Export$BA" //BSB5 - SÜ-Behälter - Zulauf
			,"CSB_BB_Zu	teDAB_Export$BB" //CSB - SÜ-Behälter - Zulauf
			,"TOC_BB_Zu	teDAB_Export$BC" //TOC - SÜ-Behälter - Zulauf
			,"O2_dM	teDAB_Export$BD" //Gelöster Sauerstoff in der Belebung (O2 max tgl. im Monat)
			,"SV_BB	teDAB_Export$BE" //Schlammvolumen im SBB (mind. 30 min absetzen)
			,"v_S	teDAB_Export$BF" //Sedimentationsgeschwindigkeit
			,"TS_BB	teDAB_Export$BG" //Trockeniubstanz im SBB (Glühverlust-GV Fremdstoffe in TS)
			,"I_SV_BB	teDAB_Export$BH" //Schlammindex - SÜ-Behälter
			,"SV_RS	teDAB_Export$BI" //Schlammvolumen im RSB (nach 30 Min. Absetzversuch)
			,"TS_RS	teDAB_Export$BJ" //Trockeniubstanz im RSB
			,"h_ST_NKB	teDAB_Export$BK" //Stlhöhe - Nachklärung
			,"h_KWZ_min_NKB	teDAB_Export$BL" //Min. hydr. Verweilzeit - Nachklärung
			,"Q_UeS	teDAB_Export$BM" //Kreislaufmenge Überschussschlamm
			,"TS_MUESE_Ab	teDAB_Export$BN" //Überschussschlamm (TS) - Ablauf
			,"Q_MUESE_Kondi_dosiert	teDAB_Export$BO" //Kreislaufmenge Überschussschlamm - zur Kondit
			,"Q_RohS	teDAB_Export$BP" //Rohschlammmenge (tGesamt)
			,"TS_RohS	teDAB_Export$BQ" //Rohschlamm (TS)
			,"GV_RohS	teDAB_Export$BR" //Rohschlamm (GV)
			,"Q_FS	teDAB_Export$BS" //Faulschlammmenge (tGesamt)
			,"TS_FS	teDAB_Export$BT" //Faulschlamm (TS)
			,"GV_FS	teDAB_Export$BU" //Glühverlust (GV) - Faulschlamm
			,"t_Beschick_FB	teDAB_Export$BV" //Beschickung
			,"t_Umwaelz_Ruehrer_FB+t_Umwaelz_Gas_FB+t_Umwaelz_Pumpe_FB	teDAB_Export$BW" //Umwälzung
			,"T_FB	teDAB_Export$BX" //Faulraumtemperatur
			,"Q_FG	teDAB_Export$BY" //Faulgasmenge (tGesamt)
			,"CO2_FG	teDAB_Export$BZ" //Faulgas (CO2-Gehalt)
			,"Q_FG_Heiz	teDAB_Export$CA" //Faulgasmenge für Heizung
			,"Q_FG_Belueft	teDAB_Export$CB" //Faulgasmenge für Belüftung
			,"Q_FG_BHKW	teDAB_Export$CC" //Faulgasmenge für BHKW-Nutzung
			,"Q_FG_Sonstiges	teDAB_Export$CD" //Faulgasmenge für sonstige Nutzung
			,"Q_SEM_Zu	teDAB_Export$CE" //Schlammenge - Kombinierte Eindickung - Zulauf
			,"TS_SEM_Zu	teDAB_Export$CF" //TS - Schlammenge - Kombinierte Eindickung - Zulauf
			,"Q_SEM_Ab	teDAB_Export$CG" //Schlammenge - Kombinierte Eindickung - Ablauf
			,"TS_SEM_Ab	teDAB_Export$CH" //TS - Schlammenge - Kombinierte Eindickung - Ablauf
			,"t_SEM	teDAB_Export$CI" //Beschickungsdauer - Kombinierte Eindickung
			,"m_SEM_FHM_dosiert	teDAB_Export$CJ" //FHM dosiert - Kombinierte Eindickung
			,"m_SEM_Fe_dosiert	teDAB_Export$CK" //FHM Fe dosiert - Kombinierte Eindickung
			,"m_SEM_Kalk_dosiert	teDAB_Export$CL" //FHM Kalk dosiert - Kombinierte Eindickung
			,"t_Hyg	teDAB_Export$CM" //Beschickungsdauer - Hygienisierung
			,"m_Hyg_Kalk_dosiert	teDAB_Export$CN" //Kalk dosiert - Hygienisierung
			,"E_EVU_Ges	teDAB_Export$CO" //EVU = Strommenge Gesamt
			,"E_Ges_BHKW	teDAB_Export$CP" //Strommenge BHKW
			,"E_Sonst	teDAB_Export$CQ" //Strommenge Sonstiger Anlagenteile
			,"E_EVU_Rueck	teDAB_Export$CR" //Strommenge Einspeisung
			,"E_Biologie	teDAB_Export$CS" //Strommenge in die Belebung
			,"E_ARA_Ges	teDAB_Export$CT" //Strommenge ARA gesamt: Strombezug
			,"E_aSTAB	teDAB_Export$CU" //Strommenge aerober Stabilisierung (beheizt)
			,"Q_FM_dosiert	teDAB_Export$CV" //FHM-Menge dosiert
			,"Q_FM_dosiert_1	teDAB_Export$CW" //FHM-Menge dosiert (Fe/Al)
			,"Q_FM_dosiert_2	teDAB_Export$CX" //FHM-Menge dosiert (Salzsäure)
			,"Q_FM_dosiert_3	teDAB_Export$CY" //FHM-Menge in die Kondition
			,"Q_NS_Silo	teDAB_Export$CZ" //Niederschlagsmenge am Silo
			,"Q_NS_Beet	teDAB_Export$DA" //Niederschlagsmenge am Beet
			,"Q_NS_Abfuhr	teDAB_Export$DB" //Niederschlagsmenge - Abfuhr
			,"TS_NS_Abfuhr	teDAB_Export$DC" //Niederschlagsmenge  Trockensubstanz - Abfuhr
			,"m_SEntw_Landw	teDAB_Export$DD" //Klärschlammabnehmer Landwirtschaft
			,"m_SEntw_Komp	teDAB_Export$DE" //Klärschlammabnehmer Kompostierung
			,"m_SEntw_LBau	teDAB_Export$DF" //Klärschlammabnehmer Landschaftsbau
			,"m_SEntw_Trock	teDAB_Export$DG" //Klärschlammabnehmer Trocknung
			,"m_SEntw_Verb	teDAB_Export$DH" //Klärschlammabnehmer Verbrennung
			,"m_SEntw_Ents	teDAB_Export$DI" //Klärschlammabnehmer Entsorgung
			,"m_SEntw_Sonst	teDAB_Export$DJ" //Klärschlammabnehmer Sonstige
			,"Q_h_max_SBR	teDAB_Export$DK" //SBR - Beschickungsmenge
			,"Q_h_min_SBR	teDAB_Export$DL" //SBR - Beschickungsmenge
			,"O2_max_hM_SBR	teDAB_Export$DM" //SBR - Gelöster Sauerstoff im Reaktor (O2 max tgl. im Monat)
			,"SV_SBR	teDAB_Export$DN" //SBR - Schlammüberschuss (Schlammvolumen vor dem Abzug)
			,"V_S_SBR	teDAB_Export$DO" //SBR - Sedimentationsgeschwindigkeit (nach 30 Minuten Absetzversuch)
			,"TS_SBR	teDAB_Export$DP" //SBR - Trockensubstanz im Reaktor
			,"I_SV_SBR	teDAB_Export$DQ" //SBR - Schlammindex
			,"h_ST_SBR	teDAB_Export$DR" //SBR - Stauhöhe im Reaktor (zur Phase "absetzen")
			,"h_KWZ_min_SBR	teDAB_Export$DS" //SBR - min. hydr. Verweilzeit im Reaktor
			,"Q_UeS_SBR	teDAB_Export$DT" //SBR - Kreislaufmenge Überschussschlamm
			,"Q_RohS_aSTAB	teDAB_Export$DU" //aSTAB - Schlammabzug (Rohschlamm)
			,"TS_RohS_aSTAB	teDAB_Export$DV" //aSTAB - Trockensubstanz im Rohschlamm
			,"SV_AerobS	teDAB_Export$DW" //aSTAB - Schlammvolumen des stabilisierten Schlammes
			,"TS_AerobS	teDAB_Export$DX" //aSTAB - Trockensubstanz im stabilisierten Schlamm
			,"O2_dM_aSTAB	teDAB_Export$DY" //aSTAB - Sauerstoffgehalt im Behälter
			,"t_L_aSTAB	teDAB_Export$DZ" //aSTAB - Luftdosierung
			,"Q_KaltS	teDAB_Export$EA" //SR-KWA - Schönungsteich - Schlamm (Volumenstrom)
			,"TS_KaltS	teDAB_Export$EB" //SR-KWA - Schönungsteich - Schlamm (TS)
            ,"h_KWZ_min_KaltS_EB	teDAB_Export$EC" //Schönungsteich - Schlammabzug (Entleerung)
			,"Q_h_max_TaK_Zu	teDAB_Export$ED" //TaK - Beschickungsmenge
			,"Q_h_max_TK_Zu	teDAB_Export$EE" //TK - Beschickungsmenge
			,"Q_RL_TK	teDAB_Export$EF" //TK - Schlammrückführung
			,"t_RL_TK	teDAB_Export$EG" //TK - Dauer der Schlammrückführung
			,"AbsSt_TK_Ab	teDAB_Export$EH" //TK - Abwasserablauf
		};

        /// <summary>
        /// The document is kept as passed. It is only checked, by cast, when a definition is looked
        /// up or created.
        /// </summary>
        public OperationsLog(Melleren.Facade.PlantDocument doc)
        {
            m_PlantDoc = doc;
        }

        /// <summary>
        /// Liefert eine Instanz der Exportdefinition des Standard-Bepro. Falls notwendig
        /// wird die Exportdefinition für das Bepro in dem PlantDocument erstellt.
        /// </summary>
        /// <returns>Exportanbieter für das Bepro</returns>
        public Melleren.Facade.ImportExport.IExport GetExportProcessor()
        {
            // The definition name doubles as the description prefix, so this finds the standard
            // definition by its first description line.
            return GetExportProcessor(ExportDefinitionName);
        }

        public void ReCreateExportDefinition()
        {
            // Exportdefinitionen unter dem Standardprefix löschen
            string filter = String.Format("Description LIKE '{0}%'", DescPrefix + Environment.NewLine);
            // Select returns an array, so deleting rows inside the loop does not disturb the
            // iteration.
            foreach (PlantDocumentData.ExportDefinitionRow row in ((PlantDocumentData)m_PlantDoc).ExportDefinition.Select(filter))
            {
                // Deleted rows drop out of DataTable.Select's default row state. The following
                // lookup therefore finds none and builds a fresh definition with defaults.
                row.Delete();
            }

            // Standardversion neu erstellen
            GetExportProcessor();
        }

        /// <summary>
        /// Hilfsmethode, um für Exportdefinitionen mit vordefinierten Einstellungen eine
        /// Instanz mit Standardeinstellungen zu erstellen
        /// </summary>
        /// <param name="descPrefix">Erstes Element der Beschreibung (b.z.w. die Kennzeichnung als vordefiniert)</param>
        private Melleren.Facade.ImportExport.IExport GetExportProcessor(string descPrefix)
        {
            PlantDocumentData.ExportDefinitionRow row;

            // Exportdefinition für Bepro suchen
            string filter = String.Format("Description LIKE '{0}%'", descPrefix + Environment.NewLine);
            // The trailing newline in the pattern matches the prefix as a complete first line, not
            // just any description starting with the same words.
            DataRow[] rows = ((PlantDocumentData)m_PlantDoc).ExportDefinition.Select(filter);

            // If several definitions match, the first row Select returns is used and the rest are
            // left as they are.
            bool createNew = (rows.Length < 1);
            if (createNew)
            {
                // Wenn nicht gefunden, neulage Das Bepro erstellen
                row = ((PlantDocumentData)m_PlantDoc).ExportDefinition.NewExportDefinitionRow();
                row.Name = ExportDefinitionName;
                // This uses the same prefix plus newline that the filter searches for, so the next
                // call finds this row instead of adding another.
                row.Description = descPrefix + Environment.NewLine + DescRemark;
                // The "assembly:type" string that ModuleManager.CreateExportProcessor resolves
                // into the processor instance.
                row.ExportDefType = "Melleren.DataExchange.Gallero.dll:Melleren.DataExchange.Gallero.ExportPool";
                ((PlantDocumentData)m_PlantDoc).ExportDefinition.AddExportDefinitionRow(row);
            }
            else
            {
                row = (PlantDocumentData.ExportDefinitionRow)rows[0];
            }

            // This may return null when creation fails. InitWithDefaults handles null through its
            // "as" cast.
            Melleren.Facade.ImportExport.IExport exportProcessor = GetExportProcessor(row);
            // Defaults are applied only to a newly created definition, so settings saved on an
            // existing one are never overwritten here.
            if (createNew)
            {
                InitWithDefaults(exportProcessor);
            }
            return exportProcessor;
        }

        // Standardeinstellungen
        private void InitWithDefaults(Melleren.Facade.ImportExport.IExport exportProcessor)
        {
            Melleren.DataExchange.Gallero.ExportPool logExport = exportProcessor as Melleren.DataExchange.Gallero.ExportPool;
            // A processor that is not an ExportPool, or null, leaves the new definition without
            // references or settings, and no error is raised.
            if (logExport == null)
            {
                return;
            }

            logExport.m_Config.TemplatePath = TemplateFile;
            // Dates go into column B and data starts at row 11. References and template layout
            // must agree with these.
            logExport.m_Config.DateColumn = "B";
            logExport.m_Config.FirstDataRow = 11;
            logExport.m_Config.UseCurrentPeriod = false;
            // 366 days covers a full leap year, so one export can span a whole calendar year.
            logExport.m_Config.DefPeriod = 366;
            // The default output goes to the user's Documents folder, for example
            // "...\Documents\Standardbetriebsprotokoll.xls".
            logExport.m_Config.DefDataDest = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DestinationFile);

            foreach (string pair in RefList)
            {
                // The count of 2 splits only at the first tab, so any further tabs stay inside the
                // target part.
                string[] parts = pair.Split("\t".ToCharArray(), 2);
                if (parts.Length == 2)
                {
                    // Target comes first and the source expression second, the reverse of the
                    // order in the RefList strings.
                    logExport.m_Config.ExportRef.AddExportRefRow(parts[1], parts[0]);
                }
            }

            logExport.SaveConfig();
        }

        /// <summary>
        /// Erstellt eine Instanz der Klasse IExportProcessors für die übergebene Exportdefinition
        /// (für den Standard-Betriebsprotokoll-Export)
        /// </summary>
        /// <param name="row">Exportdefinition, die die IExportProcessors-Implementierung bestimmt</param>
        /// <returns>IExportProcessors-Implementierung für die Exportdefinition</returns>
        private Melleren.Facade.ImportExport.IExport GetExportProcessor(PlantDocumentData.ExportDefinitionRow row)
        {
            // No ExportDefinition -> Nothing to do...
            if (row == null)
            {
                return null;
            }

            // Export-Plugins über ModuleManager instanziieren
            Melleren.Facade.ImportExport.IExport exportProcessor = null;
            // Returns null for a null row or when creation throws. If only Init throws, the
            // created but uninitialised instance is still returned. Exceptions are traced and not
            // rethrown, so callers must check the result.
            try
            {
                Melleren.Facade.ImportExport.ModuleManager facade = new Melleren.Facade.ImportExport.ModuleManager();
                exportProcessor = facade.CreateExportProcessor(row.ExportDefType);
                if (exportProcessor != null)
                {
                    exportProcessor.Init(m_PlantDoc, row);
                }
            }
            catch (Exception ex)
            {
                string msg = String.Format("Fehler beim Erstellen einer Instanz des Exportobjekts '{0}'!", row.ExportDefType);
                FWTrace.TraceException(ex, msg);
            }
            return exportProcessor;
        }
    }
}
