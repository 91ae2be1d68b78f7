/*
 * Keeps an in-memory plant document, all of a plant's data except the recorded values of the
 * periods, and moves it to and from a data source through the layer that
 * DataAccessBase.GetDataAccessLayer picks for SourcePath. The constructor and SubscribeEvents hook
 * row events on the typed tables to keep two dirty flags, one for the schema and one for recorded
 * values. Row-changing handlers run validators and throw ValidationException to reject a change.
 * Load must succeed, or SourcePath must be set with a plant guid, before Save, SaveRecordedValues
 * or LoadRecordedValues can reach the source; their progress is relayed through Progress. Also
 * declares the settings-changed delegate and two enums.
 */
using System;
using Melleren.DataAccess;
using Melleren.Common;
using Melleren.Framework;
using System.Reflection;
using System.IO;
using System.Data;
using Melleren.Common.Data;
using Melleren.Facade.ImportExport;

namespace Melleren.Facade
{
	/// <summary>
	/// Represents an Atvtools-Module plant document. Plant documenr contains all information about a
	/// plant except the recorded values of the periods. To open and save the document use the methods 
	/// <see cref="Load"/> and <see cref="Save"/>.
	/// </summary>
	public class PlantDocument : PlantDocumentData
	{
		#region Member variables

		/// <summary>
		/// Backing field for IsSchemaModified. The schema tables' RowChanged handlers and settings
		/// changes set it; within this class it is cleared only after a successful Load or Save.
		/// </summary>
		private bool _isSchemaModified;
		/// <summary>
		/// Backing field for IsRecordedValuesModified. It is set when a RecValue row changes and
		/// cleared after recorded values are loaded from or saved to the data source, or by
		/// LoadDefaults.
		/// </summary>
		private bool _isRecordedValuesModified;
		/// <summary>
		/// True only while Save is inside SavePlantSchema. Save resets it in a finally block, so an
		/// exception thrown during saving does not leave it set.
		/// </summary>
		private bool _isSavingActive;

		/// <summary>
		/// One validator per validated table, each constructed with a reference to this document.
		/// The period validator is called directly by Period_PeriodRowChanging; the others run from
		/// the handlers that SubscribeValidationEvents attaches.
		/// </summary>
		private ParamValidator _paramValidator;
		private FigureValidator _figureValidator;
		private PeriodValidator _periodValidator;
		private LayerValidator _layerValidator;
		private UiParamGroupValidator _uiParamGroupValidator;
		private ReportValidator _ReportValidator;

		/// <summary>
		/// Mirrors whether the validation handlers are attached. Only the EnableValidation setter
		/// changes it, which keeps attach and detach calls paired.
		/// </summary>
		private bool _enableValidation;
		/// <summary>
		/// Created lazily by DocumentSettings, so it stays null until first access; that is why
		/// UnSubscribeEvents checks it before detaching.
		/// </summary>
		private PlantDocumentSettings _settings;
		/// <summary>
		/// The source that Load reads and that Save, the recorded-value methods and the protocol
		/// methods use. A new document starts with DataSourcePath.Empty.
		/// </summary>
		private  DataSourcePath _sourcePath = DataSourcePath.Empty;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the value of the <see cref="IsSchemaModified"/> property changed.
		/// </summary>
		public event EventHandler IsSchemaModifiedChanged;

		/// <summary>
		/// Occurs when the value of the <see cref="IsRecordedValuesModified"/> property changed.
		/// </summary>
		public event EventHandler IsRecordedValuesModifiedChanged;

		/// <summary>
		/// Occurs when the recorded values for a period have been successfully saved.
		/// </summary>
		public event EventHandler RecordedValuesUpdated;

		/// <summary>
		/// Occurs when a progress in saving or loading occur.
		/// </summary>
		public event ProgressEventHandler Progress;

		/// <summary>
		/// Raised by FireAfterFigureValuesChanged, which Period_PeriodRowChanging calls after
		/// deleting a changed period's figure values.
		/// </summary>
		public event EventHandler AfterFigureValuesChanged;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of the 'PlantDocument' object.
		/// </summary>
		public PlantDocument()
		{
			// Validators are created before any handler is attached, because the handlers
			// dereference them as soon as rows change.
			_paramValidator = new ParamValidator(this);
			_figureValidator = new FigureValidator(this);
			_periodValidator = new PeriodValidator(this);
			_layerValidator = new LayerValidator(this);
			_uiParamGroupValidator = new UiParamGroupValidator(this);
			_ReportValidator = new ReportValidator(this);

			// The flags are set after the subscriptions. A new document counts as a modified
			// schema, so it reports IsModified before it is first saved.
			SubscribeEvents();
			IsSchemaModified = true;
			IsRecordedValuesModified = false;
			// _enableValidation starts false, so this assignment passes the setter's change check
			// and attaches the validation handlers once.
			EnableValidation = true;
		}

		/// <summary>
		/// Attaches the handlers that run whether or not validation is enabled. These are period
		/// and layer clean-up on change or delete, plus the dirty-flag handlers. FigureValue rows
		/// count as schema here, while RecValue rows feed the separate recorded-values flag.
		/// </summary>
		private void SubscribeEvents()
		{
			Period.PeriodRowChanging += new PeriodRowChangeEventHandler(Period_PeriodRowChanging);
			Period.PeriodRowDeleting += new PeriodRowChangeEventHandler(Period_PeriodRowDeleting);
			Layer.LayerRowDeleting += new LayerRowChangeEventHandler(Layer_LayerRowDeleting);

			// SchemaRowChanged
			Period.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			Layer.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			Diagram.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			Component.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			Shape.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			Property.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			Flow.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			Figure.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			ParamGroup.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			Param.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			ImportDefinition.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			// ImportDefinition, Chart and ExportDefinition also report RowDeleted, so deleting one
			// of their rows marks the schema modified as well.
			ImportDefinition.RowDeleted += new DataRowChangeEventHandler(SchemaRowChanged);
			ImportRef.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			FigureValue.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			Report.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			Chart.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			Chart.RowDeleted += new DataRowChangeEventHandler(SchemaRowChanged);
			ExportDefinition.RowChanged += new DataRowChangeEventHandler(SchemaRowChanged);
			ExportDefinition.RowDeleted += new DataRowChangeEventHandler(SchemaRowChanged);

			// RecordedValuesRowChanged
			RecValue.RowChanged += new DataRowChangeEventHandler(RecordedValuesRowChanged);
		}

		/// <summary>
		/// Detaches the same kinds of handlers with equal delegates and also removes the settings
		/// handler that DocumentSettings attached. Removing a handler that was never attached has
		/// no effect on a C# event.
		/// </summary>
		private void UnSubscribeEvents()
		{
			Period.PeriodRowChanging -= new PeriodRowChangeEventHandler(Period_PeriodRowChanging);
			Period.PeriodRowDeleting -= new PeriodRowChangeEventHandler(Period_PeriodRowDeleting);
			Layer.LayerRowDeleting -= new LayerRowChangeEventHandler(Layer_LayerRowDeleting);

			// SchemaRowChanged
			Period.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Layer.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Plant.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Diagram.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Component.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Shape.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Property.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Flow.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Figure.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			ParamGroup.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Param.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			ImportDefinition.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			ImportDefinition.RowDeleted -= new DataRowChangeEventHandler(SchemaRowChanged);
			ImportRef.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			FigureValue.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Report.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Chart.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			Chart.RowDeleted -= new DataRowChangeEventHandler(SchemaRowChanged);
			ExportDefinition.RowChanged -= new DataRowChangeEventHandler(SchemaRowChanged);
			ExportDefinition.RowDeleted -= new DataRowChangeEventHandler(SchemaRowChanged);

			// RecordedValuesRowChanged
			RecValue.RowChanged -= new DataRowChangeEventHandler(RecordedValuesRowChanged);

			// Settings exist only if DocumentSettings was read at least once.
			if (_settings != null)
			{
				_settings.SettingChanged -= new SettingChangedEventHandler(DocumentSettingsChanged);
			}
		}

		/// <summary>
		/// Attaches or detaches the row-changing validators of Param, Figure, Layer, UiParamGroup
		/// and Report. Period validation is not wired here, because its handler must stay attached
		/// for clean-up; it tests _enableValidation itself instead.
		/// </summary>
		private void SubscribeValidationEvents(bool subscribe)
		{
			if (subscribe)
			{
				Param.ParamRowChanging += new ParamRowChangeEventHandler(Param_ParamRowChanging);
				Figure.FigureRowChanging += new FigureRowChangeEventHandler(Figure_FigureRowChanging);
				Layer.LayerRowChanging += new LayerRowChangeEventHandler(Layer_LayerRowChanging);
				UiParamGroup.UiParamGroupRowChanging += new UiParamGroupRowChangeEventHandler(UiParamGroup_UiParamGroupRowChanging);
				Report.ReportRowChanging += new ReportRowChangeEventHandler(Report_ReportRowChanging);
			}
			else
			{
				Param.ParamRowChanging -= new ParamRowChangeEventHandler(Param_ParamRowChanging);
				Figure.FigureRowChanging -= new FigureRowChangeEventHandler(Figure_FigureRowChanging);
				Layer.LayerRowChanging -= new LayerRowChangeEventHandler(Layer_LayerRowChanging);
				UiParamGroup.UiParamGroupRowChanging -= new UiParamGroupRowChangeEventHandler(UiParamGroup_UiParamGroupRowChanging);
				Report.ReportRowChanging -= new ReportRowChangeEventHandler(Report_ReportRowChanging);
			}
		}

		/// <exception cref="ValidationException">Validation failed.</exception>
		private void Period_PeriodRowChanging(object sender, PeriodRowChangeEvent e)
		{
			// Only edits and additions are validated. A thrown ValidationException propagates out
			// of the call that changed or added the row, so the change is not applied.
			if (_enableValidation && (e.Action == DataRowAction.Change || e.Action == DataRowAction.Add))
			{
				ValidationResult result = _periodValidator.ValidateRow(e.Row);
				if (result.IsInvalid)
				{
					throw new ValidationException(result);
				}
			}

			// Runs even when validation is off. Every FigureValue row of the edited period is
			// deleted, then listeners are told the figure values changed.
			if (e.Action == DataRowAction.Change)
			{
				foreach(FigureValueRow figureValueRow in e.Row.GetFigureValueRows())
				{
					figureValueRow.Delete();
				}

				FireAfterFigureValuesChanged();
			}
		}

		private void Period_PeriodRowDeleting(object sender, PeriodRowChangeEvent e)
		{
			// When the selected period is deleted, the plant's selection is cleared. Afterwards
			// SelectedPeriodRow returns null and SelcetedPeriodId returns -1.
			if (e.Action == DataRowAction.Delete)
			{
				if (e.Row.PeriodId == SelcetedPeriodId)
				{
					ThePlant.SetSelectedPeriodNull();
				}
			}
		}

		private void Layer_LayerRowDeleting(object sender, LayerRowChangeEvent e)
		{
			if (e.Action == DataRowAction.Delete)
			{
				// Clears the plant's layer selection if it pointed to the layer being deleted.
				if (e.Row.LayerKey == SelcetedLayerKey)
				{
					ThePlant.SetSelectedLayerNull();
				}

				// Figures of the deleted layer get a null LayerKey, so they join the "LayerKey is
				// null" group that FindFigureRow and the IsCurrent rule use.
				foreach (FigureRow figureRow in e.Row.GetFigureRows())
				{
					figureRow.SetLayerKeyNull();
				}
			}
		}

		private void SchemaRowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Every row action except Nothing marks the schema modified.
			if (e.Action != DataRowAction.Nothing)
			{
				IsSchemaModified = true;
			}
		}

		/// <summary>
		/// Settings changes count as schema changes, because Save writes the settings back into the
		/// document through UpdateDocument.
		/// </summary>
		private void DocumentSettingsChanged(PlantDocumentSettings settings, SettingsChangedEventArgs args)
		{
			IsSchemaModified = true;
		}

		private void RecordedValuesRowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Same rule as SchemaRowChanged, applied to the RecValue table only.
			if (e.Action != DataRowAction.Nothing)
			{
				IsRecordedValuesModified = true;
			}
		}

		/// <summary>
		/// Validates a param row before is changed.
		/// </summary>
		/// <exception cref="ValidationException">Validation failed.</exception>
		private void Param_ParamRowChanging(object sender, ParamRowChangeEvent e)
		{
			// Attached only while EnableValidation is true, so Load and Copy bypass it by turning
			// validation off.
			if (e.Action == DataRowAction.Change || e.Action == DataRowAction.Add)
			{
				ValidationResult result = _paramValidator.ValidateRow(e.Row);
				if (result.IsInvalid)
				{
					throw new ValidationException(result);
				}
			}
		}

		/// <summary>
		/// Validates a figure row before is changed.
		/// </summary>
		/// <exception cref="ValidationException">Validation failed.</exception>
		private void Figure_FigureRowChanging(object sender, FigureRowChangeEvent e)
		{
			if (e.Action == DataRowAction.Change || e.Action == DataRowAction.Add)
			{
				ValidationResult result = _figureValidator.ValidateRow(e.Row);
				if (result.IsInvalid)
				{
					throw new ValidationException(result);
				}

				// Keeps at most one current figure per component and layer. When this row becomes
				// current, every other current figure with the same ComponentId and LayerKey is
				// switched off.
				if (e.Row.IsCurrent)
				{
					// Handle LayerKey null children correctly
					string filter;

					// A null layer needs "is null", because an equality test never matches a null
					// column in a row filter.
					if (!e.Row.IsLayerKeyNull())
					{
						// Example: figures A and B belong to component 5 on layer 'L1', and B is
						// current. Setting A.IsCurrent builds "FigureKey<>'A' AND ComponentId=5
						// AND LayerKey='L1'", which selects B and clears its flag. B's own
						// changing event then sees IsCurrent false and stops.
						filter = string.Format("FigureKey<>'{0}' AND ComponentId={1} AND LayerKey='{2}'", EscapeFilterValue(e.Row.FigureKey), e.Row.ComponentId, EscapeFilterValue(e.Row.LayerKey));
					}
					else
					{
						filter = string.Format("FigureKey<>'{0}' AND ComponentId={1} AND LayerKey is null", EscapeFilterValue(e.Row.FigureKey), e.Row.ComponentId);
					}

					// More that one check box may be marked on 'True'
					foreach (FigureRow figureRow in Figure.Select(filter))
					{
						// Both the filter and this test exclude the row being changed. Only rows
						// that are still current are written, which limits the nested change
						// events.
						if (figureRow.IsCurrent && e.Row != figureRow)
						{
							figureRow.IsCurrent = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Validates a layer row before is changed.
		/// </summary>
		/// <exception cref="ValidationException">Validation failed.</exception>
		private void Layer_LayerRowChanging(object sender, LayerRowChangeEvent e)
		{
			// Attached only while validation is enabled; an invalid row throws, so the edit or add
			// is not applied.
			if (e.Action == DataRowAction.Change || e.Action == DataRowAction.Add)
			{
				ValidationResult result = _layerValidator.ValidateRow(e.Row);
				if (result.IsInvalid)
				{
					throw new ValidationException(result);
				}
			}
		}

		/// <summary>
		/// Validates a UiParamGroup row before is changed.
		/// </summary>
		/// <exception cref="ValidationException">Validation failed.</exception>
		private void UiParamGroup_UiParamGroupRowChanging(object sender, UiParamGroupRowChangeEvent e)
		{
			// Attached only while validation is enabled; an invalid row throws, so the edit or add
			// is not applied.
			if (e.Action == DataRowAction.Change || e.Action == DataRowAction.Add)
			{
				ValidationResult result = _uiParamGroupValidator.ValidateRow(e.Row);
				if (result.IsInvalid)
				{
					throw new ValidationException(result);
				}
			}
		}

		/// <summary>
		/// Validates a report row before is changed.
		/// </summary>
		/// <exception cref="ValidationException">Validation failed.</exception>
		private void Report_ReportRowChanging(object sender, ReportRowChangeEvent e)
		{
			// Attached only while validation is enabled; an invalid row throws, so the edit or add
			// is not applied.
			if (e.Action == DataRowAction.Change || e.Action == DataRowAction.Add)
			{
				ValidationResult result = _ReportValidator.ValidateRow(e.Row);
				if (result.IsInvalid)
				{
					throw new ValidationException(result);
				}
			}
		}

		/// <summary>
		/// Escapes a value for use inside a quoted row filter literal.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			// Doubles each single quote so the value cannot end the quoted literal early; "a'b"
			// becomes "a''b". A null value stays null, and string.Format then inserts nothing.
			return value == null ? null : value.Replace("'", "''");
		}

		#endregion

		#region Public properties

		/// <summary>
		/// <para>
		/// Contains a reference to the only Plant-DataRow of the document. Method return 'null'
		/// if the document does not contain a Plant-Row.
		/// </para>
		/// <para>
		/// The Atvtools-Module Plant document contains only one Plant row. If the document is
		/// empty and does not contain a PlantRow then it is permitted to add a new Plant row to the
		/// Plant table. If the document contains more then one Plant rows the Atvtools-Module
		/// acts as if the document is empty. This situation violates the specification of the
		/// document structure.
		/// </para>
		/// </summary>
		public PlantRow ThePlant
		{
			get
			{
				// Any plant row count other than one, including zero, makes the getter return
				// null. Every member below that reads ThePlant depends on this.
				if (Plant.Rows.Count == 1)
				{
					return Plant.Rows[0] as PlantRow;
				}

				return null;
			}
		}

        public Guid Key
        {
            get
            {
                // Without a single plant row, the key reads as Guid.Empty.
                if (ThePlant != null)
			    {
				    return ThePlant.PlantGuid;
			    }

                return Guid.Empty;
            }
            set
            {
                // Needs exactly one plant row; otherwise ThePlant is null and this assignment
                // throws.
                ThePlant.PlantGuid = value;
            }
        }

        public string PlantName
        {
            get
            {
                if (ThePlant != null)
                {
                    // Looks up the plant-level property with key "Name" for the plant's guid.
                    PropertyRow propName = Property.GetByPlantKey(Key, "Name");
                    if ((propName != null) && (!propName.IsPropValueNull()))
                    {
                        string pName = propName.PropValue;
                        if (pName.Length > 0)
                        {
                            return pName;
                        }
                    }
                }

                // Reached when there is no plant, no Name property, or an empty name, so callers
                // always get a non-empty display string.
                return "GUID: " + Key.ToString();
            }
        }

		/// <summary>
		/// Contains a reference to the row of the selected period or
		/// <b>null</b> if no period selected.
		/// </summary>
		public PeriodRow SelectedPeriodRow
		{
			get
			{
				// A row exists only when there is exactly one plant and its selected-period column
				// is not null; ThePlant.PeriodRow follows that column to the period.
				if (ThePlant != null
					&& ThePlant.IsSelectedPeriodNull() == false)
				{
					return ThePlant.PeriodRow;
				}

				return null;
			}
		}

		/// <summary>
		/// Contains the <see cref="PeriodRow.PeriodId"/> of the selected period or -1 if no
		/// period is selected.
		/// </summary>
		public int SelcetedPeriodId
		{
			get
			{
				if (ThePlant != null
					&& ThePlant.IsSelectedPeriodNull() == false)
				{
					return ThePlant.SelectedPeriod;
				}

				// -1 is the "no period" value. The FindFigureValueRow overloads treat any negative
				// id, and the flow-based ones any id below 1, as "no result".
				return -1;
		}
		}

        public string SelectedPeriodCode
        {
            get
            {
                PeriodRow pr = SelectedPeriodRow;
                if (pr == null)
                {
                    // A fixed placeholder string is returned when no period is selected. Otherwise
                    // the code is built from the period's first and last day.
                    return "<Keine>";
                }

                return FWUtil.GetPeriodCode(pr.FirstDay, pr.LastDay);
            }
        }

        public LayerRow SelectedLayerRow
        {
            get
            {
                // Same rule as SelectedPeriodRow, applied to the layer selection.
                if (ThePlant != null
                    && ThePlant.IsSelectedLayerNull() == false)
                {
                    return ThePlant.LayerRow;
                }

                return null;
            }
        }

	    public string SelcetedLayerKey
	    {
            get
            {
                if (ThePlant != null
                    && ThePlant.IsSelectedLayerNull() == false)
                {
                    return ThePlant.SelectedLayer;
                }

                // An empty string means no layer is selected. FindFigureRow turns it into a
                // "LayerKey IS NULL" test, and FindFigureRowByFlowKey(string) returns null for it.
                return string.Empty;
            }
        }

		public DataSourcePath SourcePath
		{
			// The setter stores the given object itself; only Copy clones the path.
			get { return _sourcePath; }
			set { _sourcePath = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating wheter the schema of the document is modified and must be saved.
		/// </summary>
		/// <remarks>
		/// Raises the <see cref="IsSchemaModifiedChanged"/> event each time the value changed.
		/// </remarks>
		public bool IsSchemaModified
		{
			get { return _isSchemaModified; }
			set
			{
				// The event fires only on an actual change, so repeated row edits raise it once
				// until the flag is cleared again.
				if (value != _isSchemaModified)
				{
					_isSchemaModified = value;
					FireIsSchemaModifiedChanged();
				}
			}
		}

		/// <summary>
		/// Gets a value indicating wheter the recorded values of the document are modified and must be saved.
		/// </summary>
		/// <remarks>
		/// Raises the <see cref="IsRecordedValuesModifiedChanged"/> event each time the value changed.
		/// </remarks>
		public bool IsRecordedValuesModified
		{
			get { return _isRecordedValuesModified; }
			set
			{
				// Same change-only rule as IsSchemaModified, for the recorded-values flag.
				if (value != _isRecordedValuesModified)
				{
					_isRecordedValuesModified = value;
					FireIsRecordedValuesModifiedChanged();
				}
			}
		}

		public bool IsModified
		{
			// True if either the schema or the recorded values still need saving.
			get { return IsSchemaModified || IsRecordedValuesModified; }
		}

        public PlantDocumentSettings DocumentSettings
        {
            get
            {
                // Created on first access and subscribed once. Later setting changes then mark the
                // schema modified through DocumentSettingsChanged.
                if (_settings == null)
                {
                    _settings = PlantDocumentSettings.Create(this);
                    _settings.SettingChanged += new SettingChangedEventHandler(DocumentSettingsChanged);
                }

                return _settings;
            }
        }

	    public bool IsSavingActive
	    {
		    // Read-only outside the class; only Save sets and resets the field.
		    get { return _isSavingActive;  }
	    }

		/// <summary>
		/// Gets or sets a value indicating wheter the validation of the data tables are enabled.
		/// </summary>
		/// <remarks>
		/// If the validation is turend off then all data integrity rules are ignored until
		/// the validation is turned on. Its recommended to enable the validation as soon as
		/// possible.
		/// </remarks>
		public bool EnableValidation
		{
			get
			{
				return _enableValidation;
			}
			set
			{
				// The change check keeps handlers from being attached twice. The subscription
				// changes first and the flag follows, which Period_PeriodRowChanging reads.
				if (_enableValidation != value)
				{
					SubscribeValidationEvents(value);
					_enableValidation = value;
				}
			}
		}

		#endregion

		#region Public methods

		public PlantDocument Copy()
		{
			// Pushes the current settings into the document's tables first, so the merged copy
			// contains them.
			DocumentSettings.UpdateDocument(this);
			PlantDocument result = new PlantDocument();
			try
			{
				// Validation is off during Merge, so rows arriving in any order are not rejected;
				// the finally block turns it back on even if Merge throws.
				result.EnableValidation = false;
				result.Merge(this);
			}
			finally
			{
				result.EnableValidation = true;
			}
			// The copy gets its own path object, so changing its PlantGuid does not alter this
			// document's path.
			result._sourcePath = _sourcePath.Clone();
			return result;
		}

		public bool IsSelectedPeriodYear()
		{
			PeriodRow pr = SelectedPeriodRow;

			// True only for a selected period that runs from January 1 to December 31 of one year.
			// For example, 2020-01-01 to 2020-12-31 is true, while 2020-01-01 to 2021-12-31 fails
			// the year comparison below.
			if ( (pr != null)
				&& FWUtil.IsFirstDayOfYear(pr.FirstDay)
				&& FWUtil.IsLastDayOfYear(pr.LastDay) )
			{
				return (pr.FirstDay.Year == pr.LastDay.Year);
			}
			else
			{
				return false;
			}
		}

		public void EnsureYearPeriodExists(int year)
		{
			// For year 2021 this is the range 2021-01-01 to 2021-12-31.
			Period yearPeriod = new Period(new DateTime(year, 1,1), new DateTime(year, 12, 31));
			foreach (PeriodRow periodRow in Period.Select())
			{
				if (periodRow.FirstDay.Date == yearPeriod.First
					&& periodRow.LastDay == yearPeriod.Last)
				{
					return;
				}
			}
			// Reached only when no existing period matched. The new row is added with a null third
			// argument and passes through Period_PeriodRowChanging like any other add.
			Period.AddPeriodRow(yearPeriod.First, yearPeriod.Last, null);
		}

		/// <summary>
		/// Loads a document from the data source <paramref name="sourcePath"/>.
		/// </summary>
		public virtual void Load(DataSourcePath sourcePath)
		{
			// Loading needs a logged-on user; otherwise a PermissionException is thrown before
			// anything is read.
			if (Permissions.Current.IsLoggedOn == false)
			{
				throw new PermissionException("Dokument kann nicht geöffnet werden da kein Benutzer angemeldet ist!");
			}


			try
			{
				// Validation is off while the data layer fills the tables and back on in the
				// finally block even if loading throws. Period validation is skipped too, because
				// its handler checks the flag.
				EnableValidation = false;
				_sourcePath = sourcePath;
				// The plant guid stored in the path selects which plant's schema is read.
				DataAccessBase.GetDataAccessLayer(_sourcePath).LoadPlantSchema(this, _sourcePath.PlantGuid);
				EnsuruePlantComponentRow();

				// Fails unless exactly one plant row was loaded (see ThePlant).
				if (ThePlant == null)
				{
					throw new ApplicationException("Das Anlagendokument enthält keinen Anlagendatensatz!");
				}

				// Writes the loaded guid back into the path, so Save and SaveRecordedValues pass
				// their Guid.Empty check afterwards.
				_sourcePath.PlantGuid = ThePlant.PlantGuid;
			}
			finally
			{
				EnableValidation = true;
			}

			// Loading itself raised SchemaRowChanged for every row, so the flag is cleared only
			// here, after a successful load.
			IsSchemaModified = false;
		}

		/// <summary>
		/// Check is there is a plant component row and creates one if it is not present.
		/// (Plant component must exist prior to being used in report definitions)
		/// </summary>
		private void EnsuruePlantComponentRow()
		{
			// Component id 0 is the plant's own component, which report definitions refer to. It
			// is added only when missing, so repeated calls are harmless.
			if (Component.FindByComponentId(0) == null)
			{
				ComponentRow plantComponentRow = Component.NewComponentRow();
				plantComponentRow.ComponentId = 0;
				Component.AddComponentRow(plantComponentRow);
			}
		}

		/// <summary>
		/// Loads the recorded values for a period into the <see cref="PlantDocumentData.RecValue"/> table.
		/// </summary>
		public void LoadRecordedValues(int periodId)
		{
			// An unknown period id gives a null row, so the overload below only clears the
			// recorded values.
			LoadRecordedValues(Period.FindByPeriodId(periodId));
		}

		public virtual void LoadRecordedValues(PeriodRow periodRow)
		{
			// Recorded values are cleared first in every case, so the table never mixes two
			// periods.
			ClearRecordedValues();
			// Nothing is read for a null period or a source of type None, and the modified flag is
			// then left as it is.
			if (periodRow != null && _sourcePath.SourceType != DataSourceType.None)
			{
				DataAccessBase.GetDataAccessLayer(_sourcePath).LoadRecordedValues(this, periodRow.PeriodId);
				IsRecordedValuesModified = false;
			}
		}

		/// <summary>
		/// Saves the schema of the document to its data source.
		/// </summary>
		public virtual void Save(bool overwrite)
		{
			// The guid comes from Load or an assigned SourcePath. Without it, the method throws
			// before checking permissions or touching the data source.
			if (_sourcePath.PlantGuid == Guid.Empty)
			{
				throw new ArgumentException("Die Dokumentenquelle bzw. die Guid des Dokuments ist unbekannt.", "_sourcePath");
			}

            if (Permissions.Current.ReadOnly)
            {
                throw new PermissionException(null, "Keine ausreichenden Berechtigungen zum Speichern des Anlagendokuments.");
            }

			// Settings are written into the document tables before saving, so they are stored with
			// the schema.
			DocumentSettings.UpdateDocument(this);
				DataAccessBase dataAccess = DataAccessBase.GetDataAccessLayer(_sourcePath);

				try
				{
					_isSavingActive = true;
					// Progress is relayed, and a listener that cancels sets args.Cancel through
					// DataAccess_Progress. The handler is removed again in the finally block.
					dataAccess.Progress += new ProgressEventHandler(DataAccess_Progress);
					// Passes the caller's overwrite choice to the data layer before it saves.
					dataAccess.OverwriteChanges = overwrite;
					dataAccess.SavePlantSchema(this);
					// Cleared only when SavePlantSchema returns without throwing.
					IsSchemaModified = false;
				}
				finally
				{
					_isSavingActive = false;
					dataAccess.Progress -= new ProgressEventHandler(DataAccess_Progress);
				}
		}

		/// <summary>
		/// Copy the data from a template plant document.
		/// </summary>
		/// <param name="template">The content of this document will be copied.</param>
		public virtual void LoadDefaults( PlantDocumentData template)
		{
			// Replaces the whole content with a copy of the template's rows, table by table, then
			// gives the plant a new identity.
			Clear();

			foreach (PeriodRow periodRow in template.Period.Select())
			{
				Period.ImportRow(periodRow);
			}
			foreach (LayerRow layerRow in template.Layer.Select())
			{
				Layer.ImportRow(layerRow);
			}
			foreach (PlantRow plantRow in template.Plant.Select())
			{
				Plant.ImportRow(plantRow);
			}
			foreach (DiagramRow diagramRow in template.Diagram.Select())
			{
				Diagram.ImportRow(diagramRow);
			}
			foreach (ComponentRow componentRow in template.Component.Select())
			{
				Component.ImportRow(componentRow);
			}
			foreach (ShapeRow shapeRow in template.Shape.Select())
			{
				Shape.ImportRow(shapeRow);
			}
			foreach (PropertyRow propertyRow in template.Property.Select())
			{
				Property.ImportRow(propertyRow);
			}
			foreach (FlowRow flowRow in template.Flow.Select())
			{
				Flow.ImportRow(flowRow);
			}
			foreach (FigureRow figureRow in template.Figure.Select())
			{
				Figure.ImportRow(figureRow);
			}
			foreach (ParamGroupRow paramGroupRow in template.ParamGroup.Select())
			{
				ParamGroup.ImportRow(paramGroupRow);
			}
			foreach (ParamRow paramRow in template.Param.Select())
			{
				Param.ImportRow(paramRow);
			}
			foreach (ImportDefinitionRow importDefinitionRow in template.ImportDefinition.Select())
			{
				ImportDefinition.ImportRow(importDefinitionRow);
			}
			foreach (ImportRefRow importRefRow in template.ImportRef.Select())
			{
				ImportRef.ImportRow(importRefRow);
			}
			foreach (RecValueRow recValueRow in template.RecValue.Select())
			{
				RecValue.ImportRow(recValueRow);
			}
			foreach (ReportRow reportRow in template.Report.Select())
			{
				Report.ImportRow(reportRow);
			}
			foreach (ChartRow chartRow in template.Chart.Select())
			{
				Chart.ImportRow(chartRow);
			}
			foreach (ExportDefinitionRow exportDefinitionRow in template.ExportDefinition.Select())
			{
				ExportDefinition.ImportRow(exportDefinitionRow);
			}
			foreach (UiParamGroupRow uiParamGroupRow in template.UiParamGroup.Select())
			{
                UiParamGroup.ImportRow(uiParamGroupRow);
			}
			foreach (UiParamRow uiParamRow in template.UiParam.Select())
			{
				UiParam.ImportRow(uiParamRow);
			}

			// The template may lack the plant component row (id 0), so it is added here as in
			// Load.
			EnsuruePlantComponentRow();

			// Constraint checking is paused while the plant gets its new guid and the property
			// rows still carry the old one. It resumes once both match.
			EnforceConstraints = false;
			
			Guid guid = Guid.NewGuid();
			// Needs exactly one plant row from the template; otherwise ThePlant is null and this
			// throws.
			ThePlant.PlantGuid = guid;

			// Only properties that belong to the plant (a non-null PropPlantGuid) are moved to the
			// new guid.
			foreach (PropertyRow propertyRow in Property.Select("NOT PropPlantGuid IS NULL"))
			{
				propertyRow.PropPlantGuid = guid;
			}
			EnforceConstraints = true;
			IsSchemaModified = true;
			// The result is marked as an unsaved schema, while recorded values copied from the
			// template are not counted as modified.
			IsRecordedValuesModified = false;
		}

		public ImportResult ImportRecValues(RecValueDataTable table)
		{
            // A read-only user is rejected before the data layer is touched.
            if (Permissions.Current.ReadOnly)
            {
                throw new PermissionException(null, "Keine ausreichenden Berechtigungen zum Importieren von Betriebsdaten.");
            }

			ImportResult result = new ImportResult();
			// The result starts as success and is lowered to partial success only when locked
			// records were skipped.
			result.ResultCode = ResultCode.Success;

			DataAccessBase dataAccess = DataAccessBase.GetDataAccessLayer(_sourcePath);
			try
			{
				dataAccess.Progress += new ProgressEventHandler(DataAccess_Progress);

                // The data layer writes the rows for this plant's key and then updates the
                // operation-state parameters. Afterwards the rows of the passed table are
                // inspected.
                dataAccess.ImportRecValues(table, Key);
				dataAccess.UpdateOperationStateParams(Key);

				int skipedCount = 0;
				// Only rows left Unchanged by the import are counted, and a row carrying the
				// locked-record error marker counts as skipped. Example: three Unchanged rows, one
				// of them marked, give RecordsImported 2, one warning and PartialSuccess.
				foreach (RecValueRow recValueRow in table.Select(null, null, DataViewRowState.Unchanged))
				{
					if (recValueRow.RowError == DataAccessBase.RowErrorSkipedLockedRecord)
					{
						skipedCount++;
						continue;
					}

					if (recValueRow.RecDate < result.FirstDayImported)
					{
						result.FirstDayImported = recValueRow.RecDate;
					}

					if (recValueRow.RecDate > result.LastDayImported)
					{
						result.LastDayImported = recValueRow.RecDate;
					}

					result.RecordsImported++;
				}

				if (skipedCount > 0)
				{
					result.Messages.Add(new DataExchangeMessage()
					{
						Level = MessageLevel.Warning,
						Text = string.Format("{0} gesperrte Betriebsdatensätze wurden übersprungen!", skipedCount)
					});

					result.ResultCode = ResultCode.PartialSuccess;
				}
			}
			finally
			{
				dataAccess.Progress -= new ProgressEventHandler(DataAccess_Progress);
			}

			return result;
		}

		/// <summary>
		/// Handles the Progress Event from the CoreDataServices.
		/// </summary>
		private void DataAccess_Progress(object sender, ProgressEventArgs args)
		{
			// A listener's cancel is passed back to the data layer through the args object it
			// raised.
			if (FireProgress(args.Message, args.Progress) == false)
			{
				args.Cancel = true;
			}
		}

		/// <summary>
		/// Find a figure value row by figure key and period id.
		/// </summary>
		/// <param name="figureKey">The key of the figure.</param>
		/// <param name="periodId">The id of the period.</param>
		/// <returns>The figure value row.</returns>
		public FigureValueRow FindFigureValueRow(string figureKey, int periodId)
		{
			// A null or empty key, or a negative period id (such as the -1 for "no selection"),
			// gives null without querying.
			if (string.IsNullOrEmpty(figureKey) || periodId < 0)
			{
				return null;
			}

			// The key is escaped for the row filter; if several rows match, the first is returned.
			string filter = string.Format("FigureKey='{0}' AND PeriodId={1}", EscapeFilterValue(figureKey), periodId);
			DataRow[] rows = FigureValue.Select(filter);

			if (rows.Length == 0)
			{
				return null;
			}

			return rows[0] as FigureValueRow;
		}

		/// <summary>
		/// Find a figure value row by figure row and period id.
		/// </summary>
		/// <param name="figureRow">The figure row.</param>
		/// <param name="periodId">The id of the period.</param>
		/// <returns>The figure value row.</returns>
		public FigureValueRow FindFigureValueRow(FigureRow figureRow, int periodId)
		{
			if (figureRow == null || periodId < 0)
			{
				return null;
			}

			return FindFigureValueRow(figureRow.FigureKey, periodId);
		}

		/// <summary>
		/// Find a figure value row by figure row and the selected period id.
		/// </summary>
		/// <param name="figureRow">The figure row.</param>
		/// <returns>The figure value row.</returns>
		public FigureValueRow FindFigureValueRow(FigureRow figureRow)
		{
			// With no period selected the id is -1, so the result is null.
			return FindFigureValueRow(figureRow, SelcetedPeriodId);
		}

		/// <summary>
		/// Find the figure value row of the figure row attached to the flow row.
		/// </summary>
		public FigureValueRow FindFigureValueRow(FlowRow flowRow)
		{
			return FindFigureValueRow(flowRow, SelcetedPeriodId, SelcetedLayerKey);
		}

		public FigureValueRow FindFigureValueRow(FlowRow flowRow, int periodId, string layerKey)
		{
			// Here period ids below 1 give null, so 0 is rejected as well, unlike the key-based
			// overload.
			if ( (flowRow == null) || (periodId < 1) )
			{
				return null;
			}

			// FindFigureRow may return null, which the FigureRow overload turns into a null
			// result.
			return FindFigureValueRow(FindFigureRow(flowRow, layerKey), periodId);
		}

		public FigureValueRow FindFlowFigureValueRow(Guid uid, int periodId, string layerKey)
		{
			if (periodId < 1)
			{
				return null;
			}

			// An unknown flow guid yields a null flow row, which gives a null result.
			return FindFigureValueRow(Flow.FindByFlowGuid(uid), periodId, layerKey);
		}

		/// <summary>
		/// Set the calculated value of a figure value row.
		/// </summary>
		public void SetFigureValue(string figureKey, int periodId, double calcValue)
		{
			// Finds the row or creates it. Either way the FigureValue change marks the schema
			// modified through SchemaRowChanged.
			FigureValueRow row = FindFigureValueRow(figureKey, periodId);
			if (row == null)
			{
				row = FigureValue.NewFigureValueRow();
				row.FigureKey = figureKey;
				row.PeriodId = periodId;
				FigureValue.AddFigureValueRow(row);
			}

			row.CalcValue = calcValue;
		}

		/// <summary>
		/// Get the calculated value of a figure value row.
		/// </summary>
		/// <returns>Calculation value or <b>Double.NaN</b> if the value is null.</returns>
		public double GetFigureValue(string figureKey, int periodId)
		{
			FigureValueRow row = FindFigureValueRow(figureKey, periodId);
			// A missing row and a null CalcValue both give NaN, so callers test with double.IsNaN
			// rather than ==.
			if (row != null && !row.IsCalcValueNull())
			{
				return row.CalcValue;
			}

			return double.NaN;
		}

		public void ResetValues()
		{
			// Rows are kept and only their calculated value is nulled, so GetFigureValue returns
			// NaN for them afterwards.
			foreach (DataRow row in FigureValue.Select())
			{
				((FigureValueRow)row).SetCalcValueNull();
			}
		}

		public void ResetFigureValues(int periodId)
		{
			// A negative id means no period, so nothing is reset.
			if (periodId < 0) {return;}

			string filter = "PeriodId="+periodId.ToString();
			foreach (DataRow row in FigureValue.Select(filter))
			{
				((FigureValueRow)row).SetCalcValueNull();
			}
		}

		public FigureRow FindFigureRowByFlowKey(string flowKey)
		{
			// With no layer selected the key is empty, and the method returns null instead of
			// searching.
			if (SelcetedLayerKey == null || SelcetedLayerKey.Length == 0)
			{
				return null;
			}

			return FindFigureRowByFlowKey(flowKey, SelcetedLayerKey);
		}

		public FigureRow FindFigureRowByFlowKey(string flowKey, string layerKey)
		{
			// e.g. PropertyKey='Key' AND PropValue='GesPhosVorKlaer'
			string filter1 = string.Format("PropertyKey='Key' AND PropValue='{0}' AND (NOT ComponentId IS NULL)", EscapeFilterValue(flowKey));
			// Finds the component whose "Key" property equals flowKey; rows without a ComponentId,
			// such as plant properties, are excluded.
			DataRow[] propRows = Property.Select(filter1);

			if (propRows.Length > 1)
			{
				// Duplicates are only traced; the first match is used.
				FWTrace.TraceWarning(string.Format("Es gibt mehr als einen Datensatz mit dem Fluss-Kennzeichen '{0}'", flowKey));
			}

			if (propRows.Length < 1)
			{
				return null;
			}

			PropertyRow pr = (PropertyRow)propRows[0];
			// Unlike FindFigureRow, an empty layerKey is not turned into an IS NULL test, so it
			// matches only a LayerKey of ''.
			string filter2 = string.Format("ComponentId={0} AND LayerKey='{1}' AND IsCurrent=1", pr.ComponentId, EscapeFilterValue(layerKey));
			DataRow[] figureRows = Figure.Select(filter2);

			if (figureRows.Length > 1)
			{
				FWTrace.TraceWarning(string.Format("Es gibt mehr als einen aktuellen Kannzahlen-Datensatz mit ComponentId={0}", pr.ComponentId));
			}

			if (figureRows.Length == 0)
			{
				return null;
			}

			return (FigureRow)figureRows[0];
		}

		/// <summary>
		/// Find the current figure row of a flow row and the selected layer.
		/// </summary>
		public FigureRow FindFigureRow(FlowRow flowRow)
		{
			return FindFigureRow(flowRow, SelcetedLayerKey);
		}

		public FigureRow FindFigureRow(FlowRow flowRow, string layerKey)
		{
			if (flowRow == null)
			{
				return null;
			}

			string filter;

			// Null or empty layerKey selects figures without a layer, matching the group that
			// Layer_LayerRowDeleting moves figures into.
			if (string.IsNullOrEmpty(layerKey))
			{
				filter = string.Format("ComponentId={0} AND LayerKey IS NULL AND IsCurrent=1", flowRow.ComponentId);
			}
			else
			{
				filter = string.Format("ComponentId={0} AND LayerKey='{1}' AND IsCurrent=1", flowRow.ComponentId, EscapeFilterValue(layerKey));
			}

			FigureRow[] figureRows = (FigureRow[]) Figure.Select(filter);

			if (figureRows.Length > 1)
			{
				// Several current figures are only traced; the first is returned.
				FWTrace.TraceWarning("Es wurde mehr als eine aktive Kennzahl gefungen!");
			}

			if (figureRows.Length == 0)
			{
				return null;
			}

			return figureRows[0];
		}

		public void CreatePlantPropertyRows(Melleren.Common.Data.SymbolLibrary.Symbol template)
		{
			string filter;

			foreach (Melleren.Common.Data.SymbolLibrary.Property symbolProperty in  template.Properties)
			{
				// Checks whether the plant already has a property with this key. Existing rows are
				// left unchanged, so repeated calls add only missing properties.
				filter = string.Format("PropPlantGuid='{0}' AND PropertyKey='{1}'",
					ThePlant.PlantGuid, EscapeFilterValue(symbolProperty.PropertyKey));

				// Needs a plant row, because ThePlant.PlantGuid is read above.
				if (Property.Select(filter).Length == 0)
				{
					PropertyRow propertyRow = Property.NewPropertyRow();
					propertyRow.PropertyKey = symbolProperty.PropertyKey;
					propertyRow.PropPlantGuid = ThePlant.PlantGuid;
					propertyRow.IsSystem = symbolProperty.IsSystem;
					propertyRow.IsReadOnly = symbolProperty.IsReadOnly;
                    propertyRow.IsHidden = symbolProperty.IsHidden;
					propertyRow.Name = symbolProperty.Name;
					propertyRow.Description = symbolProperty.Description;

					// Optional text values are copied only when non-empty, so empty template
					// values leave the columns null.
					if (!string.IsNullOrEmpty(symbolProperty.PropValue))
					{
						propertyRow.PropValue = symbolProperty.PropValue;
					}

					propertyRow.PropType = symbolProperty.PropType;

					if (!string.IsNullOrEmpty(symbolProperty.PropUnit))
					{
						propertyRow.PropUnit = symbolProperty.PropUnit;
					}

					propertyRow.IsMandatory = symbolProperty.IsMandatory;
					propertyRow.IsSelection = symbolProperty.IsSelection;

					if (!string.IsNullOrEmpty(symbolProperty.SelectionList))
					{
						propertyRow.SelectionList = symbolProperty.SelectionList;
					}

					if (!string.IsNullOrEmpty(symbolProperty.PropMinValue))
					{
						propertyRow.MinValue = symbolProperty.PropMinValue;
					}

					if (!string.IsNullOrEmpty(symbolProperty.PropMaxValue))
					{
						propertyRow.MaxValue = symbolProperty.PropMaxValue;
					}

					if (!string.IsNullOrEmpty(symbolProperty.Description))
					{
						propertyRow.Description = symbolProperty.Description;
					}

					Property.AddPropertyRow(propertyRow);
				}
			}
		}

		public void DeletePlantPropertyRows()
		{
			// Selects every property of the current plant; each is only marked deleted and is
			// removed from the data source when the schema is saved.
			string filter = string.Format("PropPlantGuid='{0}'", ThePlant.PlantGuid);
			foreach (DataRow propertyRow in Property.Select(filter))
			{
				((PropertyRow)propertyRow).Delete();
			}
		}

        public virtual PropertyRow GetProperty(string key)
        {
            if (ThePlant == null)
            {
                return null;
            }

            // Returns null when there is no single plant row; otherwise it looks up the property
            // by plant guid and key.
            return Property.GetByPlantKey(ThePlant.PlantGuid, key);
        }

		public ChartBindingData GetChartBindingData(string chartKey)
		{
			return GetChartBindingData(Chart.FindByChartKey(chartKey));
		}

		public ChartBindingData GetChartBindingData(ChartRow row)
		{
			// A missing chart, null bindings and unparsable bindings all give null; parse errors
			// are only traced.
			if (row != null && !row.IsBindingsNull())
			{
				try
				{
					return ChartBindingData.Create(row.Bindings);
				}
				catch (Exception e)
				{
					FWTrace.TraceException(e, string.Format("Fehler in den Bindungsdaten für des Diagramm '{0}'.", row.ChartKey));
				}
			}

			return null;
		}

		/// <summary>
		/// Saves the recorded values to the document.
		/// </summary>
	    public virtual void SaveRecordedValues()
		{
			// Same preconditions as Save: a known plant guid and a user who is not read-only.
			if (_sourcePath.PlantGuid == Guid.Empty)
			{
				throw new ArgumentException("Die Dokumentenquelle bzw. die Guid des Dokuments ist unbekannt.", "_sourcePath");
			}

            if (Permissions.Current.ReadOnly)
            {
                throw new PermissionException(null, "Keine ausreichenden Berechtigungen zum Speichern der Betriebsdaten.");
            }

            DataAccessBase dataAccess = DataAccessBase.GetDataAccessLayer(_sourcePath);
			
            try
			{
				dataAccess.Progress += new ProgressEventHandler(DataAccess_Progress);
				dataAccess.SaveRecordedValues(this);
				// Cleared only when the data layer returned without throwing.
				IsRecordedValuesModified = false;
			}
			finally
			{
				dataAccess.Progress -= new ProgressEventHandler(DataAccess_Progress);
			}

			// Raised after the progress handler is removed, and only when saving succeeded.
			FireRecordedValuesUpdated();
		}

		public void LoadProtocols()
		{
			// The data layer fills the document's protocol rows for the current source path.
			DataAccessBase.GetDataAccessLayer(SourcePath).LoadProtocols(this);
		}

		public void SaveProtocols()
		{
			DataAccessBase.GetDataAccessLayer(SourcePath).SaveProtocols(this);
		}

		public void ClearProtocols()
		{
			// Clears only the in-memory protocol table; the data source is not touched.
			Protocol.Clear();
		}

		public void AddProtocol(string pType, Period period, int recCount, string sProtocol, string sUserInfo)
		{
			DateTime pDate = DateTime.Now;
		    // Passes the current time and the period's bounds straight to the data layer; a null
		    // period throws here.
		    DataAccessBase.GetDataAccessLayer(SourcePath).AddProtocol(Key, pType, pDate, period.First, period.Last, recCount, sProtocol, sUserInfo);
		}
		
        public bool CheckSludgeParams()
        {
            // True only if the sludge parameter group and every key in
            // SludgeReportSystem.SludgeParams exist in the document.
            if (ParamGroup.FindByParamGroupKey("RB130023") == null)
            {
                return false;
            }

            foreach (string strParam in SludgeReportSystem.SludgeParams)
            {
                if (Param.FindByParamKey(strParam) == null)
                {
                    return false;
                }
            }
            
            return true;
        }

		public void AddMissingSludgeParams()
        {
            // Adds the group and then each missing parameter; existing rows are left unchanged.
            ParamGroupRow sludgeParamGroup = ParamGroup.FindByParamGroupKey("RB130023");

            if (sludgeParamGroup == null)
            {
                sludgeParamGroup = ParamGroup.NewParamGroupRow();
                sludgeParamGroup.ParamGroupKey = "RB130023";
                sludgeParamGroup.Name = "SludgeReportSystem.SludgeParamGroup";
                ParamGroup.AddParamGroupRow(sludgeParamGroup);
            }

            foreach (string paramKey in SludgeReportSystem.SludgeParams)
            {
                ParamRow paramRow = Param.FindByParamKey(paramKey);

                if (paramRow == null)
                {
                    paramRow = Param.NewParamRow();
                    paramRow.ParamKey = paramKey;
                    paramRow.ParamGroupKey = "RB130023";
                    paramRow.ParamUnit = "%";
                    paramRow.IsMandatory = false;
                    paramRow.IsSelection = false;
				
                    // Four known keys get a fixed position and display name. An unknown key is
                    // traced as an error but still added without them.
                    switch (paramKey)
					{
					    case "KSG_TS":
					        paramRow.Position = 1;
					        paramRow.Name = "Trockensubstanz in % Feuchtsubstanz";
						    break;
                        case "KSG_GV":
					        paramRow.Position = 2;
					        paramRow.Name = "Organische Trockensubstanz in % Trockensubstanz";
						    break;
					    case "KSG_GesN":
					        paramRow.Position = 4;
					        paramRow.Name = "Gesamtstickstoff in % Trockensubstanz";
						    break;
                        case "KSG_GesP":
					        paramRow.Position = 5;
					        paramRow.Name = "Gesamtphosphor in % Trockensubstanz";
						    break;
                        default:
					        FWTrace.TraceError(string.Format("Unbekannter Klärschlammgutachten-Parameter: '{0}'!", paramKey));
						    break;
					}
				    // The new row passes through Param_ParamRowChanging when validation is
				    // enabled.
				    Param.AddParamRow(paramRow);
				}
			}
		}

		#endregion

		#region Fire events

		/// <summary>
		/// Raises the <see cref="IsSchemaModifiedChanged"/> event.
		/// </summary>
		private void FireIsSchemaModifiedChanged()
		{
			if (IsSchemaModifiedChanged != null)
			{
				IsSchemaModifiedChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Rises the <see cref="Progress"/> event.
		/// </summary>
		/// <returns>True if opertion should continue. False if the user canceled the operation.</returns>
		private bool FireProgress(string msg, float progress)
		{
			// With no subscribers the operation always continues.
			if (Progress == null)
			{
				return true;
			}

			ProgressEventArgs arg = new ProgressEventArgs(msg, progress);

			Progress(this, arg);
			// A listener asks to stop by setting Cancel, so the return value is its inverse.
			return !arg.Cancel;
		}

		/// <summary>
		/// Raises the <see cref="RecordedValuesUpdated"/> event.
		/// </summary>
		private void FireRecordedValuesUpdated()
		{
			if (RecordedValuesUpdated != null)
			{
				RecordedValuesUpdated(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raises the <see cref="IsRecordedValuesModifiedChanged"/> event.
		/// </summary>
		private void FireIsRecordedValuesModifiedChanged()
		{
			if (IsRecordedValuesModifiedChanged != null)
			{
				IsRecordedValuesModifiedChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Public, unlike the other raisers, so callers can announce their own figure-value
		/// changes; Period_PeriodRowChanging also uses it.
		/// </summary>
		public void FireAfterFigureValuesChanged()
		{
			if (AfterFigureValuesChanged != null)
			{
				AfterFigureValuesChanged(this, new EventArgs());
			}
		}
		#endregion
	}

  /// <summary>
  /// Signature of PlantDocumentSettings.SettingChanged, which DocumentSettingsChanged handles.
  /// </summary>
  public delegate void SettingChangedEventHandler(PlantDocumentSettings settings, SettingsChangedEventArgs args);

  /// <summary>
  /// Codes the validators put into a ValidationResult. The values are explicit and run from 0 to 79
  /// without gaps, and a name on its own stands for no error.
  /// </summary>
  public enum ValidatinResultCode
  {
    Unknown = -1,
    /// <summary>
    /// The program's name for the code of a result that found nothing wrong (validators return
    /// Unknown with ErrorLevel.NoError).
    /// </summary>
    Valid = Unknown,
    InvDateExpression=0,
    RecValueIsMandatory=1,
    RecValueNotDouble=2,
    RecValueOrgNotText=3,
    RecValueParamNotFound=4,
    RecValueNotInRange=5,
    RecValueOrgNotInRange=6,
    FigureInvComponentId=7,
    FigureKeyNull=8,
    FigureKeyInvLength=9,
    FigureKeyInvPattern=10,
    FigureKeyNotUnique=11,
    FigureSourceCodeToLong=12,
    FigureSourceCodeEmpty=13,
    FigureNameNull=14,
    FigureNameToLong=15,
    FigureNameToShort=16,
    FigureDescToLong=17,
    FigureInvPeriod=18,
    FigureInvLayer=19,
    FigureIsCurrentNull=20,
    FigureInvCalcValue=21,
    PeriodInvFirstDay=22,
    PeriodInvLastDay=23,
    PeriodInvDuration=24,
    PeriodLongDuration=25,
    LayerKeyNull=26,
    LayerKeyInvLength=27,
    LayerKeyInvPattern=28,
    LayerKeyNotUnique=29,
    LayerNameNull=30,
    LayerNameToLong=31,
    LayerNameToShort=32,
    SludgeRepInvTS=33,
    SludgeRepInvOTS=34,
    SludgeRepInvNges=35,
    SludgeRepInvPges=36,
    UiParamGroupKeyNull=37,
    UiParamGroupKeyInvLength=38,
    UiParamGroupInvPattern=39,
    UiParamNameNull=40,
    UiParamGroupNameToLong=41,
    UiParamGroupNameToShort=42,
    UiParamGroupKeyNotUnique=43,
    UiParamPositionNull=44,
    UiParamPositionInv=45,
    ParamKeyNull=46,
    ParamKeyInvLength=47,
    ParamKeyInvPattern=48,
    ParamKeyNotUnique=49,
    ParamInvParamGroup=50,
    ParamPositionNull=51,
    ParamPositionInv=52,
    ParamNameNull=53,
    ParamNameToLong=54,
    ParamNameToShort=55,
    ParamDefValueToLong=56,
    ParamParamTypeInv=57,
    ParamParamUnitToLong=58,
    ParamSelectionListToLong=59,
    ParamMinValueToLong=60,
    ParamMaxValueToLong=61,
    ParamMinValueNotNum=62,
    ParamMaxValueNotNum=63,
    ParamExpressionToLong=64,
    ParamFormatStringToLong=65,
    ParamColCaptionToLong=66,
    ParamAggregatesToLong=67,
    ParamAggrNotSupported=68,
    ParamDescToLong=69,
    ParamFormatStringInv=70,
    ParamKeyAliasToLong = 71,
    ReportKeyNull = 72,
    ReportKeyInvLength=73,
    ReportKeyInvPattern=74,
    ReportKeyNotUnique=75,
    ReportNameNull=76,
    ReportNameToLong=77,
    ReportNameToShort=78,
    ReportDescToLong=79 
  }

  /// <summary>
  /// Where a recorded value came from, with explicit values 0 to 2.
  /// </summary>
  public enum RecValueSource
  {
    Unknown=0,
    Imported=1,
    Manual=2,
    /// <summary>
    /// The program's name for a value entered by hand. RecValueInfo stores the first letter of
    /// the name ToString gives; standing after Manual, the alias leaves that name Manual.
    /// </summary>
    User=Manual
  }
}
