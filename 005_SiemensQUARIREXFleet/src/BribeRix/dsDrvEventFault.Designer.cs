using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Xml.Schema;

namespace BribeRix
{

[Serializable()]
[global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
[global::System.Xml.Serialization.XmlRootAttribute("dsDrvEventFault")]
[global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
[global::System.ComponentModel.DesignerCategoryAttribute("code")]
[global::System.ComponentModel.ToolboxItem(true)]
public class dsDrvEventFault : DataSet
{

    private KT_CHART_FAULTSDataTable tableKT_CHART_FAULTS;

    private KT_DRIVERDataTable tableKT_DRIVER;


    private SchemaSerializationMode _schemaSerializationMode = SchemaSerializationMode.IncludeSchema;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public dsDrvEventFault()
    {
        this.BeginInit();
        this.InitClass();
        global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
        base.Tables.CollectionChanged += schemaChangedHandler1;
        base.Relations.CollectionChanged += schemaChangedHandler1;
        this.EndInit();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected dsDrvEventFault(SerializationInfo info, StreamingContext context) : 
            base(info, context, false)
    {
        if ((this.IsBinarySerialized(info, context) == true))
        {
            this.InitVars(false);
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            this.Tables.CollectionChanged += schemaChangedHandler1;
            this.Relations.CollectionChanged += schemaChangedHandler1;
            return;
        }
        string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
        if ((this.DetermineSchemaSerializationMode(info, context) == SchemaSerializationMode.IncludeSchema))
        {
            DataSet ds = new DataSet();
            ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new System.IO.StringReader(strSchema)));
            if ((ds.Tables["KT_CHART_FAULTS"] != null))
            {
                base.Tables.Add(new KT_CHART_FAULTSDataTable(ds.Tables["KT_CHART_FAULTS"]));
            }
            if ((ds.Tables["KT_DRIVER"] != null))
            {
                base.Tables.Add(new KT_DRIVERDataTable(ds.Tables["KT_DRIVER"]));
            }
            this.DataSetName = ds.DataSetName;
            this.Prefix = ds.Prefix;
            this.Namespace = ds.Namespace;
            this.Locale = ds.Locale;
            this.CaseSensitive = ds.CaseSensitive;
            this.EnforceConstraints = ds.EnforceConstraints;
            this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
            this.InitVars();
        }
        else
        {
            this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new System.IO.StringReader(strSchema)));
        }
        this.GetSerializationData(info, context);
        global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
        base.Tables.CollectionChanged += schemaChangedHandler;
        this.Relations.CollectionChanged += schemaChangedHandler;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
    [global::System.ComponentModel.Browsable(false)]
    public KT_CHART_FAULTSDataTable KT_CHART_FAULTS
    {
        get
        {
            return this.tableKT_CHART_FAULTS;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
    [global::System.ComponentModel.Browsable(false)]
    public KT_DRIVERDataTable KT_DRIVER
    {
        get
        {
            return this.tableKT_DRIVER;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ComponentModel.Browsable(true)]
    [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
    public override SchemaSerializationMode SchemaSerializationMode
    {
        get
        {
            return this._schemaSerializationMode;
        }
        set
        {
            this._schemaSerializationMode = value;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public new DataTableCollection Tables
    {
        get
        {
            return base.Tables;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public new DataRelationCollection Relations
    {
        get
        {
            return base.Relations;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void InitializeDerivedDataSet()
    {
        this.BeginInit();
        this.InitClass();
        this.EndInit();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override DataSet Clone()
    {
        dsDrvEventFault cln = ((dsDrvEventFault)(base.Clone()));
        cln.InitVars();
        cln.SchemaSerializationMode = this.SchemaSerializationMode;
        return cln;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override bool ShouldSerializeTables()
    {
        return false;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override bool ShouldSerializeRelations()
    {
        return false;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader)
    {
        if ((this.DetermineSchemaSerializationMode(reader) == SchemaSerializationMode.IncludeSchema))
        {
            this.Reset();
            DataSet ds = new DataSet();
            ds.ReadXml(reader);
            if ((ds.Tables["KT_CHART_FAULTS"] != null))
            {
                base.Tables.Add(new KT_CHART_FAULTSDataTable(ds.Tables["KT_CHART_FAULTS"]));
            }
            if ((ds.Tables["KT_DRIVER"] != null))
            {
                base.Tables.Add(new KT_DRIVERDataTable(ds.Tables["KT_DRIVER"]));
            }
            this.DataSetName = ds.DataSetName;
            this.Prefix = ds.Prefix;
            this.Namespace = ds.Namespace;
            this.Locale = ds.Locale;
            this.CaseSensitive = ds.CaseSensitive;
            this.EnforceConstraints = ds.EnforceConstraints;
            this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
            this.InitVars();
        }
        else
        {
            this.ReadXml(reader);
            this.InitVars();
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override System.Xml.Schema.XmlSchema GetSchemaSerializable()
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
        stream.Position = 0;
        return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal void InitVars()
    {
        this.InitVars(true);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal void InitVars(bool initTable)
    {
        this.tableKT_CHART_FAULTS = ((KT_CHART_FAULTSDataTable)(base.Tables["KT_CHART_FAULTS"]));
        if ((initTable == true))
        {
            if ((this.tableKT_CHART_FAULTS != null))
            {
                this.tableKT_CHART_FAULTS.InitVars();
            }
        }
        this.tableKT_DRIVER = ((KT_DRIVERDataTable)(base.Tables["KT_DRIVER"]));
        if ((initTable == true))
        {
            if ((this.tableKT_DRIVER != null))
            {
                this.tableKT_DRIVER.InitVars();
            }
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void InitClass()
    {
        this.DataSetName = "dsDrvEventFault";
        this.Prefix = "";
        this.Namespace = "http://tempuri.org/dsDrvEventFault.xsd";
        this.EnforceConstraints = true;
        this.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
        this.tableKT_CHART_FAULTS = new KT_CHART_FAULTSDataTable();
        base.Tables.Add(this.tableKT_CHART_FAULTS);
        this.tableKT_DRIVER = new KT_DRIVERDataTable();
        base.Tables.Add(this.tableKT_DRIVER);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private bool ShouldSerializeKT_CHART_FAULTS()
    {
        return false;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private bool ShouldSerializeKT_DRIVER()
    {
        return false;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e)
    {
        if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove))
        {
            this.InitVars();
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs)
    {
        dsDrvEventFault ds = new dsDrvEventFault();
        XmlSchemaComplexType type = new XmlSchemaComplexType();
        XmlSchemaSequence sequence = new XmlSchemaSequence();
        XmlSchemaAny any = new XmlSchemaAny();
        any.Namespace = ds.Namespace;
        sequence.Items.Add(any);
        type.Particle = sequence;
        XmlSchema dsSchema = ds.GetSchemaSerializable();
        if (xs.Contains(dsSchema.TargetNamespace))
        {
            System.IO.MemoryStream s1 = new System.IO.MemoryStream();
            System.IO.MemoryStream s2 = new System.IO.MemoryStream();
            try
            {
                XmlSchema schema = null;
                dsSchema.Write(s1);
                for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); )
                {
                    schema = ((XmlSchema)(schemas.Current));
                    s2.SetLength(0);
                    schema.Write(s2);
                    if ((s1.Length == s2.Length))
                    {
                        s1.Position = 0;
                        s2.Position = 0;
                        for (; ((s1.Position != s1.Length) 
                                    && (s1.ReadByte() == s2.ReadByte())); )
                        {
                            ;
                        }
                        if ((s1.Position == s1.Length))
                        {
                            return type;
                        }
                    }
                }
            }
            finally
            {
                if ((s1 != null))
                {
                    s1.Close();
                }
                if ((s2 != null))
                {
                    s2.Close();
                }
            }
        }
        xs.Add(dsSchema);
        return type;
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    [Serializable()]
    public class KT_CHART_FAULTSDataTable : DataTable, global::System.Collections.IEnumerable
    {

        private DataColumn columnKF_DRV_ID_NO;

        private DataColumn columnKF_SUR_NM;

        private DataColumn columnKF_FOR_NM;

        private DataColumn columnKF_CHART_ST_DT;

        private DataColumn columnChartStTm;

        private DataColumn columnKF_CHART_ED_DT;

        private DataColumn columnChartEdTm;

        private DataColumn columnDuration;

        private DataColumn columnVehRegNo;

        private DataColumn columnKF_FAULT_ID;

        private DataColumn columnKF_FAULT_DESC;

        private DataColumn columnKF_EVENT_CATEGORY;

        private DataColumn columnKF_DRV_CODE;

        private DataColumn columnDurGen;

        private DataColumn columnDurVehUnit;

        private DataColumn columnDurSensor;

        private DataColumn columnDurRecording;

        private DataColumn columnDurCard;

        private DataColumn columnDurBegin;

        private DataColumn columnDurEnd;

        private DataColumn columnDurPort;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_CHART_FAULTSDataTable()
        {
            this.TableName = "KT_CHART_FAULTS";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal KT_CHART_FAULTSDataTable(DataTable table)
        {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive))
            {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString()))
            {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace))
            {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected KT_CHART_FAULTSDataTable(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
            this.InitVars();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_DRV_ID_NOColumn
        {
            get
            {
                return this.columnKF_DRV_ID_NO;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_SUR_NMColumn
        {
            get
            {
                return this.columnKF_SUR_NM;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_FOR_NMColumn
        {
            get
            {
                return this.columnKF_FOR_NM;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_CHART_ST_DTColumn
        {
            get
            {
                return this.columnKF_CHART_ST_DT;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn ChartStTmColumn
        {
            get
            {
                return this.columnChartStTm;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_CHART_ED_DTColumn
        {
            get
            {
                return this.columnKF_CHART_ED_DT;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn ChartEdTmColumn
        {
            get
            {
                return this.columnChartEdTm;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn DurationColumn
        {
            get
            {
                return this.columnDuration;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn VehRegNoColumn
        {
            get
            {
                return this.columnVehRegNo;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_FAULT_IDColumn
        {
            get
            {
                return this.columnKF_FAULT_ID;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_FAULT_DESCColumn
        {
            get
            {
                return this.columnKF_FAULT_DESC;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_EVENT_CATEGORYColumn
        {
            get
            {
                return this.columnKF_EVENT_CATEGORY;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_DRV_CODEColumn
        {
            get
            {
                return this.columnKF_DRV_CODE;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn DurGenColumn
        {
            get
            {
                return this.columnDurGen;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn DurVehUnitColumn
        {
            get
            {
                return this.columnDurVehUnit;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn DurSensorColumn
        {
            get
            {
                return this.columnDurSensor;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn DurRecordingColumn
        {
            get
            {
                return this.columnDurRecording;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn DurCardColumn
        {
            get
            {
                return this.columnDurCard;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn DurBeginColumn
        {
            get
            {
                return this.columnDurBegin;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn DurEndColumn
        {
            get
            {
                return this.columnDurEnd;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn DurPortColumn
        {
            get
            {
                return this.columnDurPort;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public int Count
        {
            get
            {
                return this.Rows.Count;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_CHART_FAULTSRow this[int index]
        {
            get
            {
                return ((KT_CHART_FAULTSRow)(this.Rows[index]));
            }
        }

        public event KT_CHART_FAULTSRowChangeEventHandler KT_CHART_FAULTSRowChanging;

        public event KT_CHART_FAULTSRowChangeEventHandler KT_CHART_FAULTSRowChanged;

        public event KT_CHART_FAULTSRowChangeEventHandler KT_CHART_FAULTSRowDeleting;

        public event KT_CHART_FAULTSRowChangeEventHandler KT_CHART_FAULTSRowDeleted;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void AddKT_CHART_FAULTSRow(KT_CHART_FAULTSRow row)
        {
            this.Rows.Add(row);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_CHART_FAULTSRow AddKT_CHART_FAULTSRow(string KF_DRV_ID_NO, string KF_SUR_NM, string KF_FOR_NM, string KF_CHART_ST_DT, string ChartStTm, string KF_CHART_ED_DT, string ChartEdTm, int Duration, string VehRegNo, string KF_FAULT_ID, string KF_FAULT_DESC, string KF_EVENT_CATEGORY, int KF_DRV_CODE, int DurGen, int DurVehUnit, int DurSensor, int DurRecording, int DurCard, int DurBegin, int DurEnd, int DurPort)
        {
            KT_CHART_FAULTSRow rowKT_CHART_FAULTSRow = ((KT_CHART_FAULTSRow)(this.NewRow()));
            object[] columnValuesArray = new object[] {
                    KF_DRV_ID_NO,
                    KF_SUR_NM,
                    KF_FOR_NM,
                    KF_CHART_ST_DT,
                    ChartStTm,
                    KF_CHART_ED_DT,
                    ChartEdTm,
                    Duration,
                    VehRegNo,
                    KF_FAULT_ID,
                    KF_FAULT_DESC,
                    KF_EVENT_CATEGORY,
                    KF_DRV_CODE,
                    DurGen,
                    DurVehUnit,
                    DurSensor,
                    DurRecording,
                    DurCard,
                    DurBegin,
                    DurEnd,
                    DurPort};
            rowKT_CHART_FAULTSRow.ItemArray = columnValuesArray;
            this.Rows.Add(rowKT_CHART_FAULTSRow);
            return rowKT_CHART_FAULTSRow;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual global::System.Collections.IEnumerator GetEnumerator()
        {
            return this.Rows.GetEnumerator();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override DataTable Clone()
        {
            KT_CHART_FAULTSDataTable cln = ((KT_CHART_FAULTSDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override DataTable CreateInstance()
        {
            return new KT_CHART_FAULTSDataTable();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars()
        {
            this.columnKF_DRV_ID_NO = base.Columns["KF_DRV_ID_NO"];
            this.columnKF_SUR_NM = base.Columns["KF_SUR_NM"];
            this.columnKF_FOR_NM = base.Columns["KF_FOR_NM"];
            this.columnKF_CHART_ST_DT = base.Columns["KF_CHART_ST_DT"];
            this.columnChartStTm = base.Columns["ChartStTm"];
            this.columnKF_CHART_ED_DT = base.Columns["KF_CHART_ED_DT"];
            this.columnChartEdTm = base.Columns["ChartEdTm"];
            this.columnDuration = base.Columns["Duration"];
            this.columnVehRegNo = base.Columns["VehRegNo"];
            this.columnKF_FAULT_ID = base.Columns["KF_FAULT_ID"];
            this.columnKF_FAULT_DESC = base.Columns["KF_FAULT_DESC"];
            this.columnKF_EVENT_CATEGORY = base.Columns["KF_EVENT_CATEGORY"];
            this.columnKF_DRV_CODE = base.Columns["KF_DRV_CODE"];
            this.columnDurGen = base.Columns["DurGen"];
            this.columnDurVehUnit = base.Columns["DurVehUnit"];
            this.columnDurSensor = base.Columns["DurSensor"];
            this.columnDurRecording = base.Columns["DurRecording"];
            this.columnDurCard = base.Columns["DurCard"];
            this.columnDurBegin = base.Columns["DurBegin"];
            this.columnDurEnd = base.Columns["DurEnd"];
            this.columnDurPort = base.Columns["DurPort"];
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass()
        {
            this.columnKF_DRV_ID_NO = new DataColumn("KF_DRV_ID_NO", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnKF_DRV_ID_NO);
            this.columnKF_SUR_NM = new DataColumn("KF_SUR_NM", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnKF_SUR_NM);
            this.columnKF_FOR_NM = new DataColumn("KF_FOR_NM", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnKF_FOR_NM);
            this.columnKF_CHART_ST_DT = new DataColumn("KF_CHART_ST_DT", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnKF_CHART_ST_DT);
            this.columnChartStTm = new DataColumn("ChartStTm", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnChartStTm);
            this.columnKF_CHART_ED_DT = new DataColumn("KF_CHART_ED_DT", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnKF_CHART_ED_DT);
            this.columnChartEdTm = new DataColumn("ChartEdTm", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnChartEdTm);
            this.columnDuration = new DataColumn("Duration", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnDuration);
            this.columnVehRegNo = new DataColumn("VehRegNo", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnVehRegNo);
            this.columnKF_FAULT_ID = new DataColumn("KF_FAULT_ID", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnKF_FAULT_ID);
            this.columnKF_FAULT_DESC = new DataColumn("KF_FAULT_DESC", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnKF_FAULT_DESC);
            this.columnKF_EVENT_CATEGORY = new DataColumn("KF_EVENT_CATEGORY", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnKF_EVENT_CATEGORY);
            this.columnKF_DRV_CODE = new DataColumn("KF_DRV_CODE", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnKF_DRV_CODE);
            this.columnDurGen = new DataColumn("DurGen", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnDurGen);
            this.columnDurVehUnit = new DataColumn("DurVehUnit", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnDurVehUnit);
            this.columnDurSensor = new DataColumn("DurSensor", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnDurSensor);
            this.columnDurRecording = new DataColumn("DurRecording", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnDurRecording);
            this.columnDurCard = new DataColumn("DurCard", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnDurCard);
            this.columnDurBegin = new DataColumn("DurBegin", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnDurBegin);
            this.columnDurEnd = new DataColumn("DurEnd", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnDurEnd);
            this.columnDurPort = new DataColumn("DurPort", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnDurPort);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_CHART_FAULTSRow NewKT_CHART_FAULTSRow()
        {
            return ((KT_CHART_FAULTSRow)(this.NewRow()));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new KT_CHART_FAULTSRow(builder);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override global::System.Type GetRowType()
        {
            return typeof(KT_CHART_FAULTSRow);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            base.OnRowChanged(e);
            if ((this.KT_CHART_FAULTSRowChanged != null))
            {
                this.KT_CHART_FAULTSRowChanged(this, new KT_CHART_FAULTSRowChangeEvent(((KT_CHART_FAULTSRow)(e.Row)), e.Action));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void OnRowChanging(DataRowChangeEventArgs e)
        {
            base.OnRowChanging(e);
            if ((this.KT_CHART_FAULTSRowChanging != null))
            {
                this.KT_CHART_FAULTSRowChanging(this, new KT_CHART_FAULTSRowChangeEvent(((KT_CHART_FAULTSRow)(e.Row)), e.Action));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void OnRowDeleted(DataRowChangeEventArgs e)
        {
            base.OnRowDeleted(e);
            if ((this.KT_CHART_FAULTSRowDeleted != null))
            {
                this.KT_CHART_FAULTSRowDeleted(this, new KT_CHART_FAULTSRowChangeEvent(((KT_CHART_FAULTSRow)(e.Row)), e.Action));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void OnRowDeleting(DataRowChangeEventArgs e)
        {
            base.OnRowDeleting(e);
            if ((this.KT_CHART_FAULTSRowDeleting != null))
            {
                this.KT_CHART_FAULTSRowDeleting(this, new KT_CHART_FAULTSRowChangeEvent(((KT_CHART_FAULTSRow)(e.Row)), e.Action));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void RemoveKT_CHART_FAULTSRow(KT_CHART_FAULTSRow row)
        {
            this.Rows.Remove(row);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
        {
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            dsDrvEventFault ds = new dsDrvEventFault();
            XmlSchemaAny any1 = new XmlSchemaAny();
            any1.Namespace = "http://www.w3.org/2001/XMLSchema";
            any1.MinOccurs = new decimal(0);
            any1.MaxOccurs = decimal.MaxValue;
            any1.ProcessContents = XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any1);
            XmlSchemaAny any2 = new XmlSchemaAny();
            any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
            any2.MinOccurs = new decimal(1);
            any2.ProcessContents = XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any2);
            XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
            attribute1.Name = "namespace";
            attribute1.FixedValue = ds.Namespace;
            type.Attributes.Add(attribute1);
            XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
            attribute2.Name = "tableTypeName";
            attribute2.FixedValue = "KT_CHART_FAULTSDataTable";
            type.Attributes.Add(attribute2);
            type.Particle = sequence;
            XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (xs.Contains(dsSchema.TargetNamespace))
            {
                System.IO.MemoryStream s1 = new System.IO.MemoryStream();
                System.IO.MemoryStream s2 = new System.IO.MemoryStream();
                try
                {
                    XmlSchema schema = null;
                    dsSchema.Write(s1);
                    for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); )
                    {
                        schema = ((XmlSchema)(schemas.Current));
                        s2.SetLength(0);
                        schema.Write(s2);
                        if ((s1.Length == s2.Length))
                        {
                            s1.Position = 0;
                            s2.Position = 0;
                            for (; ((s1.Position != s1.Length) 
                                        && (s1.ReadByte() == s2.ReadByte())); )
                            {
                                ;
                            }
                            if ((s1.Position == s1.Length))
                            {
                                return type;
                            }
                        }
                    }
                }
                finally
                {
                    if ((s1 != null))
                    {
                        s1.Close();
                    }
                    if ((s2 != null))
                    {
                        s2.Close();
                    }
                }
            }
            xs.Add(dsSchema);
            return type;
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    [Serializable()]
    public class KT_DRIVERDataTable : DataTable, global::System.Collections.IEnumerable
    {

        private DataColumn columnKF_FOR_NM;

        private DataColumn columnKF_SUR_NM;

        private DataColumn columnKF_DRV_ID_NO;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_DRIVERDataTable()
        {
            this.TableName = "KT_DRIVER";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal KT_DRIVERDataTable(DataTable table)
        {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive))
            {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString()))
            {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace))
            {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected KT_DRIVERDataTable(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
            this.InitVars();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_FOR_NMColumn
        {
            get
            {
                return this.columnKF_FOR_NM;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_SUR_NMColumn
        {
            get
            {
                return this.columnKF_SUR_NM;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataColumn KF_DRV_ID_NOColumn
        {
            get
            {
                return this.columnKF_DRV_ID_NO;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public int Count
        {
            get
            {
                return this.Rows.Count;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_DRIVERRow this[int index]
        {
            get
            {
                return ((KT_DRIVERRow)(this.Rows[index]));
            }
        }

        public event KT_DRIVERRowChangeEventHandler KT_DRIVERRowChanging;

        public event KT_DRIVERRowChangeEventHandler KT_DRIVERRowChanged;

        public event KT_DRIVERRowChangeEventHandler KT_DRIVERRowDeleting;

        public event KT_DRIVERRowChangeEventHandler KT_DRIVERRowDeleted;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void AddKT_DRIVERRow(KT_DRIVERRow row)
        {
            this.Rows.Add(row);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_DRIVERRow AddKT_DRIVERRow(string KF_FOR_NM, string KF_SUR_NM, string KF_DRV_ID_NO)
        {
            KT_DRIVERRow rowKT_DRIVERRow = ((KT_DRIVERRow)(this.NewRow()));
            object[] columnValuesArray = new object[] {
                    KF_FOR_NM,
                    KF_SUR_NM,
                    KF_DRV_ID_NO};
            rowKT_DRIVERRow.ItemArray = columnValuesArray;
            this.Rows.Add(rowKT_DRIVERRow);
            return rowKT_DRIVERRow;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual global::System.Collections.IEnumerator GetEnumerator()
        {
            return this.Rows.GetEnumerator();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override DataTable Clone()
        {
            KT_DRIVERDataTable cln = ((KT_DRIVERDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override DataTable CreateInstance()
        {
            return new KT_DRIVERDataTable();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars()
        {
            this.columnKF_FOR_NM = base.Columns["KF_FOR_NM"];
            this.columnKF_SUR_NM = base.Columns["KF_SUR_NM"];
            this.columnKF_DRV_ID_NO = base.Columns["KF_DRV_ID_NO"];
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass()
        {
            this.columnKF_FOR_NM = new DataColumn("KF_FOR_NM", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnKF_FOR_NM);
            this.columnKF_SUR_NM = new DataColumn("KF_SUR_NM", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnKF_SUR_NM);
            this.columnKF_DRV_ID_NO = new DataColumn("KF_DRV_ID_NO", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnKF_DRV_ID_NO);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_DRIVERRow NewKT_DRIVERRow()
        {
            return ((KT_DRIVERRow)(this.NewRow()));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new KT_DRIVERRow(builder);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override global::System.Type GetRowType()
        {
            return typeof(KT_DRIVERRow);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            base.OnRowChanged(e);
            if ((this.KT_DRIVERRowChanged != null))
            {
                this.KT_DRIVERRowChanged(this, new KT_DRIVERRowChangeEvent(((KT_DRIVERRow)(e.Row)), e.Action));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void OnRowChanging(DataRowChangeEventArgs e)
        {
            base.OnRowChanging(e);
            if ((this.KT_DRIVERRowChanging != null))
            {
                this.KT_DRIVERRowChanging(this, new KT_DRIVERRowChangeEvent(((KT_DRIVERRow)(e.Row)), e.Action));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void OnRowDeleted(DataRowChangeEventArgs e)
        {
            base.OnRowDeleted(e);
            if ((this.KT_DRIVERRowDeleted != null))
            {
                this.KT_DRIVERRowDeleted(this, new KT_DRIVERRowChangeEvent(((KT_DRIVERRow)(e.Row)), e.Action));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void OnRowDeleting(DataRowChangeEventArgs e)
        {
            base.OnRowDeleting(e);
            if ((this.KT_DRIVERRowDeleting != null))
            {
                this.KT_DRIVERRowDeleting(this, new KT_DRIVERRowChangeEvent(((KT_DRIVERRow)(e.Row)), e.Action));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void RemoveKT_DRIVERRow(KT_DRIVERRow row)
        {
            this.Rows.Remove(row);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
        {
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            dsDrvEventFault ds = new dsDrvEventFault();
            XmlSchemaAny any1 = new XmlSchemaAny();
            any1.Namespace = "http://www.w3.org/2001/XMLSchema";
            any1.MinOccurs = new decimal(0);
            any1.MaxOccurs = decimal.MaxValue;
            any1.ProcessContents = XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any1);
            XmlSchemaAny any2 = new XmlSchemaAny();
            any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
            any2.MinOccurs = new decimal(1);
            any2.ProcessContents = XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any2);
            XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
            attribute1.Name = "namespace";
            attribute1.FixedValue = ds.Namespace;
            type.Attributes.Add(attribute1);
            XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
            attribute2.Name = "tableTypeName";
            attribute2.FixedValue = "KT_DRIVERDataTable";
            type.Attributes.Add(attribute2);
            type.Particle = sequence;
            XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (xs.Contains(dsSchema.TargetNamespace))
            {
                System.IO.MemoryStream s1 = new System.IO.MemoryStream();
                System.IO.MemoryStream s2 = new System.IO.MemoryStream();
                try
                {
                    XmlSchema schema = null;
                    dsSchema.Write(s1);
                    for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); )
                    {
                        schema = ((XmlSchema)(schemas.Current));
                        s2.SetLength(0);
                        schema.Write(s2);
                        if ((s1.Length == s2.Length))
                        {
                            s1.Position = 0;
                            s2.Position = 0;
                            for (; ((s1.Position != s1.Length) 
                                        && (s1.ReadByte() == s2.ReadByte())); )
                            {
                                ;
                            }
                            if ((s1.Position == s1.Length))
                            {
                                return type;
                            }
                        }
                    }
                }
                finally
                {
                    if ((s1 != null))
                    {
                        s1.Close();
                    }
                    if ((s2 != null))
                    {
                        s2.Close();
                    }
                }
            }
            xs.Add(dsSchema);
            return type;
        }
    }

    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public class KT_CHART_FAULTSRow : DataRow
    {

        private KT_CHART_FAULTSDataTable tableKT_CHART_FAULTS;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal KT_CHART_FAULTSRow(DataRowBuilder rb) : 
                base(rb)
        {
            this.tableKT_CHART_FAULTS = ((KT_CHART_FAULTSDataTable)(this.Table));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KF_DRV_ID_NO
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_CHART_FAULTS.KF_DRV_ID_NOColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_DRV_ID_NO\' in table \'KT_CHART_FAULTS\' is DBNul" +
                            "l.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.KF_DRV_ID_NOColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KF_SUR_NM
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_CHART_FAULTS.KF_SUR_NMColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_SUR_NM\' in table \'KT_CHART_FAULTS\' is DBNul" +
                            "l.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.KF_SUR_NMColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KF_FOR_NM
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_CHART_FAULTS.KF_FOR_NMColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_FOR_NM\' in table \'KT_CHART_FAULTS\' is DBNul" +
                            "l.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.KF_FOR_NMColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KF_CHART_ST_DT
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_CHART_FAULTS.KF_CHART_ST_DTColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_CHART_ST_DT\' in table \'KT_CHART_FAULTS\' is DB" +
                            "Null.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.KF_CHART_ST_DTColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ChartStTm
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_CHART_FAULTS.ChartStTmColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'ChartStTm\' in table \'KT_CHART_FAULTS\' is DBNull" +
                            ".", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.ChartStTmColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KF_CHART_ED_DT
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_CHART_FAULTS.KF_CHART_ED_DTColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_CHART_ED_DT\' in table \'KT_CHART_FAULTS\' is DB" +
                            "Null.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.KF_CHART_ED_DTColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ChartEdTm
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_CHART_FAULTS.ChartEdTmColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'ChartEdTm\' in table \'KT_CHART_FAULTS\' is DBNull" +
                            ".", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.ChartEdTmColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Duration
        {
            get
            {
                try
                {
                    return ((int)(this[this.tableKT_CHART_FAULTS.DurationColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'Duration\' in table \'KT_CHART_FAULTS\' is DBNull." +
                            "", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.DurationColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string VehRegNo
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_CHART_FAULTS.VehRegNoColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'VehRegNo\' in table \'KT_CHART_FAULTS\' is DBNull." +
                            "", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.VehRegNoColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KF_FAULT_ID
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_CHART_FAULTS.KF_FAULT_IDColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_FAULT_ID\' in table \'KT_CHART_FAULTS\' is DBNul" +
                            "l.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.KF_FAULT_IDColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KF_FAULT_DESC
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_CHART_FAULTS.KF_FAULT_DESCColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_FAULT_DESC\' in table \'KT_CHART_FAULTS\' is DBN" +
                            "ull.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.KF_FAULT_DESCColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KF_EVENT_CATEGORY
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_CHART_FAULTS.KF_EVENT_CATEGORYColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_EVENT_CATEGORY\' in table \'KT_CHART_FAULTS\' is" +
                            " DBNull.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.KF_EVENT_CATEGORYColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int KF_DRV_CODE
        {
            get
            {
                try
                {
                    return ((int)(this[this.tableKT_CHART_FAULTS.KF_DRV_CODEColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_DRV_CODE\' in table \'KT_CHART_FAULTS\' is DBNul" +
                            "l.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.KF_DRV_CODEColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int DurGen
        {
            get
            {
                try
                {
                    return ((int)(this[this.tableKT_CHART_FAULTS.DurGenColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'DurGen\' in table \'KT_CHART_FAULTS\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.DurGenColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int DurVehUnit
        {
            get
            {
                try
                {
                    return ((int)(this[this.tableKT_CHART_FAULTS.DurVehUnitColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'DurVehUnit\' in table \'KT_CHART_FAULTS\' is DBNull" +
                            ".", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.DurVehUnitColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int DurSensor
        {
            get
            {
                try
                {
                    return ((int)(this[this.tableKT_CHART_FAULTS.DurSensorColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'DurSensor\' in table \'KT_CHART_FAULTS\' is DBNull" +
                            ".", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.DurSensorColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int DurRecording
        {
            get
            {
                try
                {
                    return ((int)(this[this.tableKT_CHART_FAULTS.DurRecordingColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'DurRecording\' in table \'KT_CHART_FAULTS\' is DBNu" +
                            "ll.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.DurRecordingColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int DurCard
        {
            get
            {
                try
                {
                    return ((int)(this[this.tableKT_CHART_FAULTS.DurCardColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'DurCard\' in table \'KT_CHART_FAULTS\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.DurCardColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int DurBegin
        {
            get
            {
                try
                {
                    return ((int)(this[this.tableKT_CHART_FAULTS.DurBeginColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'DurBegin\' in table \'KT_CHART_FAULTS\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.DurBeginColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int DurEnd
        {
            get
            {
                try
                {
                    return ((int)(this[this.tableKT_CHART_FAULTS.DurEndColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'DurEnd\' in table \'KT_CHART_FAULTS\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.DurEndColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int DurPort
        {
            get
            {
                try
                {
                    return ((int)(this[this.tableKT_CHART_FAULTS.DurPortColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'DurPort\' in table \'KT_CHART_FAULTS\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKT_CHART_FAULTS.DurPortColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_DRV_ID_NONull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.KF_DRV_ID_NOColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_DRV_ID_NONull()
        {
            this[this.tableKT_CHART_FAULTS.KF_DRV_ID_NOColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_SUR_NMNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.KF_SUR_NMColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_SUR_NMNull()
        {
            this[this.tableKT_CHART_FAULTS.KF_SUR_NMColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_FOR_NMNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.KF_FOR_NMColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_FOR_NMNull()
        {
            this[this.tableKT_CHART_FAULTS.KF_FOR_NMColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_CHART_ST_DTNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.KF_CHART_ST_DTColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_CHART_ST_DTNull()
        {
            this[this.tableKT_CHART_FAULTS.KF_CHART_ST_DTColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsChartStTmNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.ChartStTmColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetChartStTmNull()
        {
            this[this.tableKT_CHART_FAULTS.ChartStTmColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_CHART_ED_DTNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.KF_CHART_ED_DTColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_CHART_ED_DTNull()
        {
            this[this.tableKT_CHART_FAULTS.KF_CHART_ED_DTColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsChartEdTmNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.ChartEdTmColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetChartEdTmNull()
        {
            this[this.tableKT_CHART_FAULTS.ChartEdTmColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDurationNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.DurationColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDurationNull()
        {
            this[this.tableKT_CHART_FAULTS.DurationColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsVehRegNoNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.VehRegNoColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetVehRegNoNull()
        {
            this[this.tableKT_CHART_FAULTS.VehRegNoColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_FAULT_IDNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.KF_FAULT_IDColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_FAULT_IDNull()
        {
            this[this.tableKT_CHART_FAULTS.KF_FAULT_IDColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_FAULT_DESCNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.KF_FAULT_DESCColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_FAULT_DESCNull()
        {
            this[this.tableKT_CHART_FAULTS.KF_FAULT_DESCColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_EVENT_CATEGORYNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.KF_EVENT_CATEGORYColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_EVENT_CATEGORYNull()
        {
            this[this.tableKT_CHART_FAULTS.KF_EVENT_CATEGORYColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_DRV_CODENull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.KF_DRV_CODEColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_DRV_CODENull()
        {
            this[this.tableKT_CHART_FAULTS.KF_DRV_CODEColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDurGenNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.DurGenColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDurGenNull()
        {
            this[this.tableKT_CHART_FAULTS.DurGenColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDurVehUnitNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.DurVehUnitColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDurVehUnitNull()
        {
            this[this.tableKT_CHART_FAULTS.DurVehUnitColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDurSensorNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.DurSensorColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDurSensorNull()
        {
            this[this.tableKT_CHART_FAULTS.DurSensorColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDurRecordingNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.DurRecordingColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDurRecordingNull()
        {
            this[this.tableKT_CHART_FAULTS.DurRecordingColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDurCardNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.DurCardColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDurCardNull()
        {
            this[this.tableKT_CHART_FAULTS.DurCardColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDurBeginNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.DurBeginColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDurBeginNull()
        {
            this[this.tableKT_CHART_FAULTS.DurBeginColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDurEndNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.DurEndColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDurEndNull()
        {
            this[this.tableKT_CHART_FAULTS.DurEndColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDurPortNull()
        {
            return this.IsNull(this.tableKT_CHART_FAULTS.DurPortColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDurPortNull()
        {
            this[this.tableKT_CHART_FAULTS.DurPortColumn] = System.Convert.DBNull;
        }
    }

    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public class KT_DRIVERRow : DataRow
    {

        private KT_DRIVERDataTable tableKT_DRIVER;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal KT_DRIVERRow(DataRowBuilder rb) : 
                base(rb)
        {
            this.tableKT_DRIVER = ((KT_DRIVERDataTable)(this.Table));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KF_FOR_NM
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_DRIVER.KF_FOR_NMColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_FOR_NM\' in table \'KT_DRIVER\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKT_DRIVER.KF_FOR_NMColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KF_SUR_NM
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_DRIVER.KF_SUR_NMColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_SUR_NM\' in table \'KT_DRIVER\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKT_DRIVER.KF_SUR_NMColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KF_DRV_ID_NO
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKT_DRIVER.KF_DRV_ID_NOColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KF_DRV_ID_NO\' in table \'KT_DRIVER\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKT_DRIVER.KF_DRV_ID_NOColumn] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_FOR_NMNull()
        {
            return this.IsNull(this.tableKT_DRIVER.KF_FOR_NMColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_FOR_NMNull()
        {
            this[this.tableKT_DRIVER.KF_FOR_NMColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_SUR_NMNull()
        {
            return this.IsNull(this.tableKT_DRIVER.KF_SUR_NMColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_SUR_NMNull()
        {
            this[this.tableKT_DRIVER.KF_SUR_NMColumn] = System.Convert.DBNull;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsKF_DRV_ID_NONull()
        {
            return this.IsNull(this.tableKT_DRIVER.KF_DRV_ID_NOColumn);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetKF_DRV_ID_NONull()
        {
            this[this.tableKT_DRIVER.KF_DRV_ID_NOColumn] = System.Convert.DBNull;
        }
    }

    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public class KT_CHART_FAULTSRowChangeEvent : EventArgs
    {

        private KT_CHART_FAULTSRow eventRow;

        private DataRowAction eventAction;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_CHART_FAULTSRowChangeEvent(KT_CHART_FAULTSRow row, DataRowAction action)
        {
            this.eventRow = row;
            this.eventAction = action;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_CHART_FAULTSRow Row
        {
            get
            {
                return this.eventRow;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataRowAction Action
        {
            get
            {
                return this.eventAction;
            }
        }
    }

    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public class KT_DRIVERRowChangeEvent : EventArgs
    {

        private KT_DRIVERRow eventRow;

        private DataRowAction eventAction;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_DRIVERRowChangeEvent(KT_DRIVERRow row, DataRowAction action)
        {
            this.eventRow = row;
            this.eventAction = action;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KT_DRIVERRow Row
        {
            get
            {
                return this.eventRow;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataRowAction Action
        {
            get
            {
                return this.eventAction;
            }
        }
    }

    public delegate void KT_CHART_FAULTSRowChangeEventHandler(object sender, KT_CHART_FAULTSRowChangeEvent e);

    public delegate void KT_DRIVERRowChangeEventHandler(object sender, KT_DRIVERRowChangeEvent e);
}
}
