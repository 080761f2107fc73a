/*
 * Loads survey polygons from a shapefile into two Oracle tables whose names are built from Dataset
 * plus the suffixes _SAV and _SAI. ThreadProc creates the database manager from the inherited
 * credentials and then shows the form modally. When the form loads, GetFileRecords counts the
 * file's fields and records into the text boxes, and the Load button runs LoadTobinSurveyShape.
 * For each shape, its attribute values update one shared index record. Each part then gets a new
 * reference number, writes one _SAV row per vertex and one _SAI row with the part's bounding box,
 * and progress advances once per finished shape.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OracleClient;
using EgDbMgrCommon;
using static EgShapeLib.IO;


namespace FenlaLin
{
    public class EgSurveyLoader : cDbMgrLoader
    {
        #region Constructor

        /// <summary>
        /// Disposes the designer container only when called from Dispose() rather than a finalizer,
        /// then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Maximum = 1;
            this.progressBar1.Minimum = 1;
            this.progressBar1.Step = 1;
            this.progressBar1.Value = 1;
            // 
            // cb_FileProcessing
            // 
            this.cb_FileProcessing.Size = new System.Drawing.Size(157, 23);
            // 
            // comboBoxDS
            // 
            this.comboBoxDS.Size = new System.Drawing.Size(219, 23);
            // 
            // buttonDataBrowser
            // 
            this.buttonDataBrowser.Click += new System.EventHandler(this.buttonDataBrowser_Click);
            // 
            // buttonCreateDS
            // 
            this.buttonCreateDS.Click += new System.EventHandler(this.buttonCreateDS_Click_1);
            // 
            // buLoad
            // 
            this.buLoad.Click += new System.EventHandler(this.buOK_Click);
            // 
            // EgSurveyLoader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 403);
            this.Name = "EgSurveyLoader";
            this.Text = "EgSurveyLoader";
            this.Load += new System.EventHandler(this.EgSurveyLoader_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent wires the three button handlers and the Load event to controls that
        /// are declared outside this class.
        /// </summary>
        public EgSurveyLoader()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// ShowDialog blocks until the form closes, so m_dbOracle is set before the user can press
        /// Load.
        /// </summary>
        public void ThreadProc()
        {
            m_dbOracle = new DBMgrOracle2(m_UID, m_PWD, m_DB);
            ShowDialog();
        }

        private bool LoadTobinSurveyShape()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false); // SQL numbers with a decimal point
            // Each run replaces all four logs, so a second click starts fresh log objects.
            m_cEgLog = new EgLog(true, "IeSurvey", "Survey");
            m_cEgLogDbg = new EgLog(true, "IeSurveyDbg", "Survey");
            m_cEgLogSQL = new EgLog(true, "IeSurveySQL", "Survey");
            m_cEgLogMisc = new EgLog(true, "IeSurveyMisc", "Survey");

            m_cEgLog.LogMsg("Start EgSurveyLoader ", 1);
            m_cEgLogDbg.LogMsg("Start EgSurveyLoader ", 1);
            m_cEgLogSQL.LogMsg("Start EgSurveyLoader ", 1);
            m_cEgLogMisc.LogMsg("Start EgSurveyLoader ", 1);

            bool bResult = true;
            string strFileName=m_strFileName;
            string strError, strValue;
            AccessModes AM = AccessModes.Normal;
            ShapeFile shapeFile = ShapeFile.Open(strFileName, AM, out strError);
            int nDoneSurveys = 0;
            if (shapeFile == null)
            {
                m_cEgLog.LogMsg("LoadTobinLeaseShape-Error-" + strError, 0);
                MessageBox.Show(strError);
                return false;
            }
            // All shapes are read into memory before the field and record checks, and both checks
            // dispose the file before returning false.
            List<Shape> shapeList = new List<Shape>(shapeFile.GetAllShapes());
            int nFields = shapeFile.Attributes.Length;
            int nRecords = shapeList.Count;
            if (nFields < 1)
            {
                MessageBox.Show("There is not any field information");
                shapeFile.Dispose();
                return false;
            }
            if (nRecords < 1)
            {
                MessageBox.Show("There is not any data record");
                shapeFile.Dispose();
                return false;
            }

            // The stored maximum is parsed with int.Parse, which throws on a non-numeric string.
            // REFNUM is incremented before each part uses it, so with a maximum of 500 the parts
            // get 501, 502 and so on.
            int nRefnum = int.Parse(m_dbOracle.GetMaxRefnum(Dataset + "_SAI"));
            // Main is filled once here and never reset inside the shape loop. An attribute that is
            // null or absent on a later shape therefore keeps the previous shape's value, or this
            // default.
            CommonType.SAI_STRUCT Main;
            CommonType.SAV_STRUCT Point;
            Main.REFNUM = nRefnum;
            Main.SVCLASS = "10";
            // These extents are placeholders, because each part overwrites them at its first
            // vertex.
            Main.MAXLAT = (float)90.000000;
            Main.MINLAT = (float)90.000000;
            Main.MAXLON = (float)-90.000000;
            Main.MINLON = (float)-90.000000;
            Main.SUBCLASS = "01";
            Main.AREACODE = "17700";
            Main.SECTION ="17700";
            Main.NCTNAM = "tobin";
            Main.SURVEY ="Tobin";
            Main.RR_DISTRICT = "0";
            Main.SCLAT = (float)0.0000;
            Main.SCLON = (float)0.0000;
            Main.ABLAT = (float)0.0000;
            Main.ABLON = (float)0.0000;
            Main.SULAT = (float)0.0000;
            Main.SULON = (float)0.0000;
            Main.SCANG = (float)0.0000;
            Main.ABANG = (float)0.0000;
            Main.SUANG = (float)0.0000;
            Main.SCTHT = (float)0.0000;
            Main.ABTHT = (float)0.0000;
            Main.SUTHT = (float)0.0000;
            Point.REFNUM = nRefnum ;
            Point.PTYPE = "d";

            for (int j = 0; j < shapeList.Count; j++)
            {
                // From the fourth shape (j == 3) on, diagnostics are switched on for the main log
                // and stay on.
                if (j > 2)
                    m_cEgLog.Diagnostics = true;

                Shape currentShape = shapeList[j];
                for (int i = 0; i < nFields; i++)
                {
                    AttributeDefinition attribute = shapeFile.Attributes[i];
                    object value = currentShape.GetAttribute(attribute);
                    // Null attribute values are skipped entirely, which leaves the carried-over
                    // Main fields untouched.
                    if (value != null)
                    {
                        switch (attribute.Type)
                        {
                            case AttributeTypes.String:
                                strValue = value.ToString();
                                // SVCLASS changes only when the matching attribute is the file's
                                // first field (i == 0). The mapping is SURVEY to "10", SECT to
                                // "20", ABSTRACT to "30" and BLK to "40". A BLK attribute at field
                                // index 2 therefore leaves SVCLASS at its previous value.
                                if (attribute.Name == "SURVEY")
                                {
                                    if (i == 0)
                                        Main.SVCLASS = "10";
                                    Main.SURVEY = strValue;
                                }
                                else if (attribute.Name == "RRD")
                                    Main.RR_DISTRICT = strValue;
                                else if (attribute.Name == "ABSTRACT")
                                {
                                    if (i == 0)
                                        Main.SVCLASS = "30";
                                }

                                else if (attribute.Name == "SECT")
                                {
                                    if (i == 0)
                                        Main.SVCLASS = "20";
                                    Main.SECTION = strValue;
                                }
                                else if (attribute.Name == "BLK")
                                {
                                    if (i == 0)
                                        Main.SVCLASS = "40";
                                }

                                m_cEgLog.LogMsg("STRING, " + attribute.Name + "," + value.ToString(), 0);
                                break;

                            case AttributeTypes.Integer:
                                // The integer county code is stored as its decimal text, for
                                // example 17700 becomes "17700".
                                if (attribute.Name == "STCTY")  // Areacode
                                {
                                    Main.AREACODE =value.ToString();
                                }
                                m_cEgLog.LogMsg("INTEGER, " + attribute.Name + "," + value.ToString(), 0);
                                break;

                            case AttributeTypes.Double:
                                m_cEgLog.LogMsg("DOUBLE, " + attribute.Name + "," + value.ToString(), 0);
                                break;
                            default:
                                m_cEgLog.LogMsg("UNKNOWN, " + attribute.Name, 0);
                                break;
                        }
                    }
                }

                Shape.PartList parts = currentShape.Parts;
                // This counts parts, not points; each part becomes its own _SAI record.
                int nTotalPts = parts.Count;
                string strStatement="";
                bool bStatus = false;
                for (int iPart = 0; iPart < nTotalPts; iPart++)
                {
                    // One fresh REFNUM ties a part's vertex rows to its single index row.
                    ++Main.REFNUM;
                    Shape.Part part = parts[iPart];
                    int nVertices = part.Count;
                    ShapeTypes st = currentShape.Type;
                    m_cEgLog.LogMsg(st.ToString() + "," + nVertices.ToString() + " pts", 0);
                    for (int i = 0; i < nVertices; i++)
                    {
                        Vertex v = part[i];
                        Point.REFNUM = Main.REFNUM;
                        // PTNUM is one-based, and the first vertex of each part is typed "u" while
                        // the rest are "d".
                        Point.PTNUM = i + 1;
                        Point.PTYPE = "d";
                        Point.LAT = (float)v.Y;
                        Point.LON = (float)v.X;

                        // Resetting the box at the first vertex keeps each part's extent separate.
                        // For vertices (x -97.1, y 30.2) and (x -97.0, y 30.5), the result is
                        // MAXLAT 30.5, MINLAT 30.2, MAXLON -97.0 and MINLON -97.1.
                        if (i == 0)
                        {
                            Point.PTYPE = "u";
                            Main.MAXLAT = (float)v.Y;
                            Main.MINLAT = (float)v.Y;
                            Main.MAXLON = (float)v.X;
                            Main.MINLON = (float)v.X;
                        }
                        Main.MAXLAT = Math.Max((float)v.Y, Main.MAXLAT);
                        Main.MINLAT = Math.Min((float)v.Y, Main.MINLAT);
                        Main.MAXLON = Math.Max((float)v.X, Main.MAXLON);
                        Main.MINLON = Math.Min((float)v.X, Main.MINLON);
                        // The float values are concatenated using the en-US culture set at the
                        // start, so decimals use a point.
                        strStatement = "insert into " + Dataset + "_SAV (REFNUM, PTNUM, PTYPE, LAT, LON) values (" + Point.REFNUM +
                            "," + Point.PTNUM + ",'" + Point.PTYPE + "'," + Point.LAT + "," + Point.LON + ")";
                        bStatus = m_dbOracle.InsertRecordToTable(strStatement);
                        // A failed vertex insert stops this part. The checks after the vertex and
                        // part loops then end the whole run, which disposes the file and returns
                        // false.
                        if (!bStatus)
                        {
                            bResult = false;
                            break;
                        }
                    }
                    if (!bResult)
                        break;
                    // The insert gives no column list, so the order of the appended values must
                    // match the _SAI table's column order exactly.
                    strStatement = "insert into " + Dataset + "_SAI ";
                    strStatement += "values(";
                    strStatement += Main.REFNUM + ",";
                    strStatement += Main.MAXLON + ",";
                    strStatement += Main.MINLON + ",";
                    strStatement += Main.MAXLAT + ",";
                    strStatement += Main.MINLAT + ",";
                    strStatement += "'" + Main.SVCLASS + "',";
                    strStatement += "'" + Main.SUBCLASS + "',";
                    // Doubling single quotes keeps the free-text attribute values inside their SQL
                    // string literals.
                    strStatement += "'" + Main.AREACODE.Replace("'", "''") + "',";
                    strStatement += "'" + Main.SECTION.Replace("'", "''") + "',";
                    strStatement += "'" + Main.NCTNAM + "',";
                    strStatement += "'" + Main.SURVEY.Replace("'", "''") + "',";
                    strStatement += "'" + Main.RR_DISTRICT.Replace("'", "''") + "',";
                    strStatement += Main.SCLAT + ",";
                    strStatement += Main.SCLON + ",";
                    strStatement += Main.ABLAT + ",";
                    strStatement += Main.ABLON + ",";
                    strStatement += Main.SULAT + ",";
                    strStatement += Main.SULON + ",";
                    strStatement += Main.SCANG + ",";
                    strStatement += Main.ABANG + ",";
                    strStatement += Main.SUANG + ",";
                    strStatement += Main.SCTHT + ",";
                    strStatement += Main.ABTHT + ",";
                    strStatement += Main.SUTHT;
                    strStatement += ")";
                    m_cEgLog.LogMsg(strStatement, 0);
                    bStatus = m_dbOracle.InsertRecordToTable(strStatement);
                    if (!bStatus)
                    {
                        bResult = false;
                        break;
                    }
                }
                if (!bResult)
                    break;
                m_cEgLog.LogMsg("  **********", 0);
                // Progress advances only after every part of a shape has been written, so it
                // counts shapes, not parts.
                ++nDoneSurveys;
                SetProgress(nDoneSurveys);
            }
            shapeFile.Dispose();
            return bResult;
        }

        /// <summary>
        /// Opens the file separately from the load and stores the counts in the inherited m_nFields
        /// and m_nRecords. The text boxes then show them through Fields and Records. If the open
        /// fails, the earlier counts remain and are still displayed and returned.
        /// </summary>
        public int GetFileRecords()
        {
            string strError;
            AccessModes am = AccessModes.Normal;
            ShapeFile shapeFile = ShapeFile.Open(m_strFileName, am, out strError);
            if (shapeFile == null)
            {
                m_cEgLog.LogMsg("Unable to open File" + strError, 0);
                MessageBox.Show(strError);
            }
            else
            {
                List<Shape> shapeList = new List<Shape>(shapeFile.GetAllShapes());
                m_nFields = shapeFile.Attributes.Length;
                m_nRecords= shapeList.Count;
                shapeFile.Dispose();
            }
            // Update forces an immediate repaint, so the counts appear before any long-running
            // load begins.
            tbField.Text = Fields.ToString();  
            tbRecords.Text = Records.ToString();
            tbRecordDone.Text = "0";
            tbField.Update();
            tbRecords.Update();
            tbRecordDone.Update();
            return m_nRecords;
        }

        /// <summary>
        /// The boolean result is ignored, so the only signs of success or failure here are the
        /// message boxes, the logs and the progress display.
        /// </summary>
        private void buOK_Click(object sender, EventArgs e)
        {
            LoadTobinSurveyShape();
        }

        /// <summary>
        /// Load runs before the form is first shown, so the record counts are visible when it
        /// appears.
        /// </summary>
        private void EgSurveyLoader_Load(object sender, EventArgs e)
        {
            GetFileRecords();
        }

        /// <summary>
        /// Both handlers are wired in InitializeComponent but have empty bodies, so these clicks
        /// currently do nothing.
        /// </summary>
        private void buttonCreateDS_Click_1(object sender, EventArgs e)
        {
        }

        private void buttonDataBrowser_Click(object sender, EventArgs e)
        {
        }
    }
}
