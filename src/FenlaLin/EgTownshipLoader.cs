/*
 * Imports shapes from a shapefile into two Oracle tables whose names are built from Dataset. Each
 * shape part becomes one _TRI row holding its key, class, area code and bounding box, and each
 * vertex of that part becomes one _TRV2 row. ThreadProc opens the database connection and then
 * shows the form modally. The form's Load event reads the file once only to display the field and
 * record counts, and the load button runs the full import. The import keeps attribute values in
 * struct fields that carry over between shapes, writes each part's vertex rows before its summary
 * row, and stops at the first failed insert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenlaLin
{
    /// <summary>
    /// Progress bar, load button, combo boxes, text boxes, logs, database handle and file name are
    /// not declared here; they come from cDbMgrLoader.
    /// </summary>
    public class EgTownshipLoader : EgDbMgrCommon.cDbMgrLoader
    {
        public EgTownshipLoader()
            : base()
        {
            // Hooks up the load button and the form's Load event; without this call neither
            // handler runs.
            InitializeComponent();
        }

        #region popup window
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Changes controls that already exist in the base loader instead of creating new ones,
        /// then attaches buOK_Click and EgTownshipLoader_Load.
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
            this.comboBoxDS.Size = new System.Drawing.Size(216, 23);
            // 
            // buLoad
            // 
            this.buLoad.Click += new System.EventHandler(this.buOK_Click);
            // 
            // EgTownshipLoader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(734, 396);
            this.Name = "EgTownshipLoader";
            this.Text = "EgTownshipLoader";
            this.Load += new System.EventHandler(this.EgTownshipLoader_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Multi-thread
        public void ThreadProc()
        {
            // The connection must exist before the dialog opens, because the import started by the
            // load button queries and inserts through m_dbOracle. The credentials are static
            // fields on the base loader type.
            m_dbOracle = new EgDbMgrCommon.DBMgrOracle2(EgDbMgrCommon.cDbMgrLoader.m_UID,
                                                          EgDbMgrCommon.cDbMgrLoader.m_PWD,
                                                          EgDbMgrCommon.cDbMgrLoader.m_DB); 
            // Blocks this thread until the form closes.
            ShowDialog();
        } 
        #endregion

        #region load data
        private bool LoadTobinTownshipShape()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false); // SQL numbers with a decimal point
            // All four logs are created again on every import run.
            m_cEgLog = new EgDbMgrCommon.EgLog(true, "IeTownship", "Township");
            m_cEgLogDbg = new EgDbMgrCommon.EgLog(true, "IeTownshipDbg", "Township");
            m_cEgLogSQL = new EgDbMgrCommon.EgLog(true, "IeTownshipSQL", "Township");
            m_cEgLogMisc = new EgDbMgrCommon.EgLog(true, "IeTownshipMisc", "Township");
            m_cEgLog.LogMsg("Start EgTownshipLoader ", 1);
            m_cEgLogDbg.LogMsg("Start EgTownshipLoader ", 1);
            m_cEgLogSQL.LogMsg("Start EgTownshipLoader ", 1);
            m_cEgLogMisc.LogMsg("Start EgTownshipLoader ", 1);

            bool fLoadShape = true;
            m_cEgLog.LogMsg("LoadTobinTownshipShape-" + m_strFileName, EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);
            string strError;
            EgShapeLib.IO.AccessModes accessMode = EgShapeLib.IO.AccessModes.Default;
            EgShapeLib.IO.ShapeFile sfShapeFile = EgShapeLib.IO.ShapeFile.Open(m_strFileName, accessMode, out strError);
            int i;
            int nShapesDone = 0;
            string strSQL;
            EgDbMgrCommon.CommonType.TRI_STRUCT trData;
            EgDbMgrCommon.CommonType.TRV2_STRUCT trv2;
             /*
             *  step 1:
             *   open ShapeLib file and test if it can be loaded successfully 
             *   
             */
            if (sfShapeFile == null)
            {
                // A null file means the open failed; the text in strError is logged and shown to
                // the user.
                m_cEgLog.LogMsg("LoadTobinLeaseShape-Error-" + strError, EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);
                MessageBox.Show(strError);
                fLoadShape = false;
                return false;
            }
            /*
             *  step 2:
             *   load all shapes, the result is a list
             *   and checking the number of attributes (DBF file) and the number of shapes (SHP file)
             */
            List<EgShapeLib.IO.Shape> shpData = new List<EgShapeLib.IO.Shape>(sfShapeFile.GetAllShapes());
            // Every shape is read into memory at once. The field count comes from the attribute
            // definitions and the record count from the shape list.
            int nAttributeCount= sfShapeFile.Attributes.Length;
            int nRecordCount = shpData.Count;
            m_cEgLog.LogMsg("#Fields, " + nAttributeCount.ToString(), EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);
            m_cEgLog.LogMsg("#Records, " + nRecordCount.ToString(), EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);

            // An empty attribute table or shape list ends the import before the database is
            // touched.
            if (nAttributeCount < 1)
            {
                MessageBox.Show("There is not any field information");
                sfShapeFile.Dispose();
                return false;
            }
            if (nRecordCount < 1)
            {
                MessageBox.Show("There is not any data record");
                sfShapeFile.Dispose();
                return false;
            }

            /*
             *  step 3:
             *  assign the data to structure by the name of column
             *  load the data to database
              */
            int nNextRefnum = int.Parse(m_dbOracle.GetMaxRefnum(Dataset + "_TRI"));
            // The maximum from GetMaxRefnum is parsed as an int, so a non-numeric result makes
            // int.Parse throw. Each part increments REFNUM before use: with a table maximum of
            // 500, the first part gets 501 and the next gets 502.
            trData.REFNUM = nNextRefnum;
            // These defaults are set once, not per shape. A key, class or area code read for one
            // shape stays in place for later shapes that lack that attribute.
            trData.SVCLASS = "10";
            trData.EDITFLAG = "n";
            trData.REGFLAG = "n";
            trData.TRKEY = "??";
            trData.AREACODE = "??";
            // Each part's first vertex replaces these bounds.
            trData.MAXLAT = 90;
            trData.MINLAT = 90;
            trData.MAXLON = -90;
            trData.MINLON = -90;
            trv2.SECNUM = 0;
            for (i = 0; i < shpData.Count; i++)
            {
                // Diagnostics are switched on in the main log from the fourth shape on.
                if (i > 2)
                    m_cEgLog.Diagnostics = true;
                EgShapeLib.IO.Shape shape = shpData[i];
                
                for (int j = 0; j < nAttributeCount; j++)
                {
                    EgShapeLib.IO.AttributeDefinition attribute = sfShapeFile.Attributes[j];
                    object obj = shape.GetAttribute(attribute);
                    // A null attribute value is skipped and leaves the earlier value in place.
                    if (obj != null)
                    {
                        switch (attribute.Type)
                        {
                            case EgShapeLib.IO.AttributeTypes.String:
                                string szTmp = obj.ToString();
                                // For MTR, the key is the text from the first space onward,
                                // trimmed. "T12 R34" gives x = 3 and the key "R34"; a value with
                                // no space is used whole.
                                int x = szTmp.IndexOf(" ");
                                if (x < 0) x = 0; // no space: the whole value is the key
                                if (attribute.Name == "MTR")
                                {
                                    trData.TRKEY = szTmp.Substring(x, szTmp.Length - x);
                                    trData.TRKEY = trData.TRKEY.TrimStart();
                                    trData.TRKEY = trData.TRKEY.TrimEnd();
                                }
                                else
                                {
                                    if (attribute.Name == "SECT")
                                    {
                                        trData.SVCLASS = "20";
                                        // A SECT value sets the class to 20 and must parse as an
                                        // integer, or int.Parse throws.
                                        trv2.SECNUM = int.Parse(obj.ToString());
                                    }
                                }
                                m_cEgLog.LogMsg("STRING, " + attribute.Name + "," + obj.ToString(), EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);
                                // Nothing follows the switch inside the attribute loop, so
                                // continue has the same effect as break here.
                                continue;
                            case EgShapeLib.IO.AttributeTypes.Integer:
                                if (attribute.Name == "STCTY")
                                {
                                    // STCTY is stored as the area code in its text form.
                                    trData.AREACODE = obj.ToString();
                                }
                                m_cEgLog.LogMsg("INTEGER, " + attribute.Name + "," + obj.ToString(), EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);
                                break;
                            case EgShapeLib.IO.AttributeTypes.Double:
                                m_cEgLog.LogMsg("DOUBLE, " + attribute.Name + "," + obj.ToString(), EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);
                                break;
                            default:
                                m_cEgLog.LogMsg("UNKNOWN, " + attribute.Name, EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);
                                break;
                        }
                    }
                }
                EgShapeLib.IO.Shape.PartList parts = shape.Parts;
                int i_parts = parts.Count;
                strSQL = "";
                bool recordInserted = false;
                for (int j = 0; j < i_parts; j++)
                {
                    // The reference number belongs to a part, not to a shape. The part's _TRI row
                    // and all its _TRV2 rows share it.
                    trData.REFNUM = trData.REFNUM+1;
                    EgShapeLib.IO.Shape.Part part = parts[j];
                    int i_vertices = part.Count;
                    EgShapeLib.IO.ShapeTypes shapeType = shape.Type;
                    m_cEgLog.LogMsg(shapeType.ToString() + "," + i_vertices.ToString() + " pts", EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);
                    for (int k = 0; k < i_vertices; k++)
                    {
                        EgShapeLib.IO.Vertex vertex = part[k];
                        trv2.REFNUM = trData.REFNUM;
                        // SNO repeats the reference number, and PTNUM numbers the vertices
                        // starting at 1.
                        trv2.SNO = trv2.REFNUM;
                        trv2.PTNUM = k + 1;
                        trv2.PTYPE = "d";
                        // Shapefile Y is stored as latitude and X as longitude, both narrowed to
                        // float.
                        trv2.LAT = (float)vertex.Y;
                        trv2.LON = (float)vertex.X;
                        trv2.SVCLASS = trData.SVCLASS;
                        trv2.SECTEXT = " ";
                        // The first vertex is flagged 'u' and resets the bounding box to its own
                        // point; every later vertex keeps the 'd' flag.
                        if (k == 0)
                        {
                            trv2.PTYPE = "u";
                            trData.MAXLAT = (float)vertex.Y;
                            trData.MINLAT = (float)vertex.Y;
                            trData.MAXLON = (float)vertex.X;
                            trData.MINLON = (float)vertex.X;
                        }
                         // Running minimum and maximum over the part's vertices give the box
                         // written to _TRI.
                         trData.MAXLAT = Math.Max((float)vertex.Y, trData.MAXLAT);
                         trData.MINLAT = Math.Min((float)vertex.Y, trData.MINLAT);
                         trData.MAXLON = Math.Max((float)vertex.X, trData.MAXLON); 
                         trData.MINLON = Math.Min((float)vertex.X, trData.MINLON);
                        // Numbers are formatted under the en-US culture set at the start. SECTEXT
                        // is always a single space.
                        strSQL = "insert into " + Dataset + "_TRV2" +
                            " (REFNUM, SNO, PTNUM, PTYPE, LAT, LON, SVCLASS, SECNUM, SECTEXT) values (" +
                                trv2.REFNUM + "," + trv2.SNO + "," + trv2.PTNUM + ",'" + trv2.PTYPE +
                                "'," + trv2.LAT + "," + trv2.LON + ",'" + trv2.SVCLASS + "'," +
                                trv2.SECNUM + ",'" + trv2.SECTEXT + "')";
                        // A failed vertex insert ends the vertex loop. The checks after each loop
                        // then end the part and shape loops, and this method does not remove rows
                        // already inserted.
                        recordInserted = m_dbOracle.InsertRecordToTable(strSQL);
                        if(recordInserted == false)
                        {
                            fLoadShape = false;
                            break;
                        }

                    } //end point k
                    // Breaking here skips the part's _TRI row when one of its vertex inserts
                    // failed.
                    if (fLoadShape == false)
                        break;
                    /*
                     *  step 4: construct SQL to insert a record into the database
                     */
                    strSQL = "insert into " + Dataset + "_TRI" +
                        " (REFNUM, MAXLON, MINLON, MAXLAT, MINLAT, TRKEY, SVCLASS, AREACODE, REGFLAG, EDITFLAG) values (" +
                            trData.REFNUM + "," + trData.MAXLON + "," + trData.MINLON + "," + trData.MAXLAT + "," + trData.MINLAT +
                            ",'" + trData.TRKEY.Replace("'", "''") + "','" + trData.SVCLASS + "','" + trData.AREACODE.Replace("'", "''") + "','" + trData.REGFLAG + "','" + trData.EDITFLAG + "')";
                    // Single quotes in the key and area code are doubled so they fit inside the
                    // SQL literals.
                    m_cEgLog.LogMsg(strSQL, EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);

                    recordInserted = m_dbOracle.InsertRecordToTable(strSQL);
                    if (recordInserted == false)
                    {
                        fLoadShape = false;
                        break;
                    }
                } //loop of shape i_parts
                if (fLoadShape == false)
                    break;

                m_cEgLog.LogMsg("  **********", EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);

                // Progress counts whole shapes, after all of their parts are written.
                nShapesDone++;
                SetProgress(nShapesDone);
            }// loop of shape
            // Reached both on success and after a failed insert, so the file is closed in either
            // case.
            sfShapeFile.Dispose();
            return fLoadShape;
        }

        #endregion
        #region loader data to database
        /*
         * Step 1 get total records 
         * */
        public int GetFileRecords()
        {
            string strError="error";
            EgShapeLib.IO.AccessModes accessMode = EgShapeLib.IO.AccessModes.Default;
            // Opens the file separately from the import, only to count fields and shapes.
            EgShapeLib.IO.ShapeFile sfShapeFile = EgShapeLib.IO.ShapeFile.Open(m_strFileName, accessMode, out strError);
            // If the open fails, m_nFields and m_nRecords keep their earlier values, and those
            // values are still shown and returned.
            if (sfShapeFile == null)
            {
                m_cEgLog.LogMsg("Unable to open File" + strError, EgDbMgrCommon.EgLog.I_TS_BITMASK_NONE);
                MessageBox.Show(strError);
            }
            else
            {
                List<EgShapeLib.IO.Shape> shpData = new List<EgShapeLib.IO.Shape>(sfShapeFile.GetAllShapes());
                m_nFields = sfShapeFile.Attributes.Length;
                m_nRecords = shpData.Count;
                sfShapeFile.Dispose();
            }

            // Shows the Fields and Records properties and resets the done count; Update repaints
            // the boxes at once, before any more work runs.
            tbField.Text = Fields.ToString(); ;
            tbRecords.Text = Records.ToString();
            tbRecordDone.Text = "0";
            tbField.Update(); tbRecords.Update(); tbRecordDone.Update();
            return m_nRecords;
        }
        #endregion
        private void buOK_Click(object sender, EventArgs e)
        {
            // The import's bool result is not used here; problems reach the user through message
            // boxes and the logs.
            LoadTobinTownshipShape();
        }

        private void EgTownshipLoader_Load(object sender, EventArgs e)
        {
            // Runs when the dialog opens, so the counts appear before the user starts the import.
            GetFileRecords();

        }
    }
}
