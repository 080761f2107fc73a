/*
 * Reads ESRI shapefiles and their DBF attribute tables by calling shapelib through P/Invoke and
 * copying the native results into managed objects. ShapeFile.Open opens the shape side natively
 * and the DBF side through OpenDBF, which stores the native DBF pointer in a static table and
 * hands back a small uint key; Shape, the field readers and CloseDBF turn that key back into the
 * pointer through Native. GetAllShapes copies every vertex into Part lists and frees each native
 * object at once, but attributes stay in the file and are read on demand, so Dispose must come
 * after the last GetAttribute call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace EgShapeLib
{
    /// <summary>
    /// ESRI shapefile and DBF reading over shapelib (Debian's libshp2). Handles of DBF files are
    /// numbers kept in a table beside the native pointers; backslashes in paths become '/'.
    /// </summary>
    public class IO
    {
        /// <summary>
        /// Every DllImport below names this library, which the runtime's native loader resolves by
        /// file name.
        /// </summary>
        private const string SHAPELIB = "libshp.so.2";

        #region shapelib
        /// <summary>
        /// Sequential layout keeps these fields in the order of the native object's leading
        /// members, so PtrToStructure can copy them from the pointer that SHPReadObject returns.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SHPObject
        {
            public int nSHPType;
            public int nShapeId;
            public int nParts;
            public IntPtr panPartStart;
            public IntPtr panPartType;
            public int nVertices;
            public IntPtr padfX;
            public IntPtr padfY;
        }

        [DllImport(SHAPELIB)] private static extern IntPtr SHPOpen(string pszShapeFile, string pszAccess);
        [DllImport(SHAPELIB)] private static extern void SHPGetInfo(IntPtr hSHP, out int pnEntities, out int pnShapeType, double[] padfMinBound, double[] padfMaxBound);
        [DllImport(SHAPELIB)] private static extern IntPtr SHPReadObject(IntPtr hSHP, int iShape);
        [DllImport(SHAPELIB)] private static extern void SHPDestroyObject(IntPtr psObject);
        [DllImport(SHAPELIB)] private static extern void SHPClose(IntPtr hSHP);
        /// <summary>
        /// The native DBF functions take the Native prefix so that the public static wrappers below
        /// can keep the shapelib names while taking uint handles instead of pointers.
        /// </summary>
        [DllImport(SHAPELIB, EntryPoint = "DBFOpen")] private static extern IntPtr NativeDBFOpen(string pszDBFFile, string pszAccess);
        [DllImport(SHAPELIB, EntryPoint = "DBFGetFieldCount")] private static extern int NativeDBFGetFieldCount(IntPtr hDBF);
        [DllImport(SHAPELIB, EntryPoint = "DBFGetRecordCount")] private static extern int NativeDBFGetRecordCount(IntPtr hDBF);
        [DllImport(SHAPELIB)] private static extern int DBFGetFieldInfo(IntPtr hDBF, int iField, byte[] pszFieldName, out int pnWidth, out int pnDecimals);
        [DllImport(SHAPELIB, EntryPoint = "DBFReadStringAttribute")] private static extern IntPtr NativeDBFReadStringAttribute(IntPtr hDBF, int iShape, int iField);
        [DllImport(SHAPELIB, EntryPoint = "DBFReadIntegerAttribute")] private static extern int NativeDBFReadIntegerAttribute(IntPtr hDBF, int iShape, int iField);
        [DllImport(SHAPELIB, EntryPoint = "DBFReadDoubleAttribute")] private static extern double NativeDBFReadDoubleAttribute(IntPtr hDBF, int iShape, int iField);
        [DllImport(SHAPELIB)] private static extern int DBFIsAttributeNULL(IntPtr hDBF, int iShape, int iField);
        [DllImport(SHAPELIB)] private static extern void DBFClose(IntPtr hDBF);
        #endregion

        #region Types
        // every mode opens the files for reading
        public enum AccessModes { Default, Normal, READ, END }

        /// <summary>
        /// Values 0 to 2 match shapelib's field type codes, but Invalid = 3 does not stand for
        /// native code 3: DBFGetFieldAttribute maps native 3 and 4 to String. FLOAT equals Double
        /// and DOUBLE, so the three compare equal, and ToString on 2 may give any of those names.
        /// </summary>
        public enum AttributeTypes
        {
            String = 0, Integer = 1, Double = 2, Invalid = 3,
            STRING = String, INTEGER = Integer, DOUBLE = Double, FLOAT = Double, INVALID = Invalid
        }

        public enum ShapeTypes
        {
            NullShape = 0, Point = 1, PolyLine = 3, Polygon = 5, MultiPoint = 8,
            PointZ = 11, PolyLineZ = 13, PolygonZ = 15, MultiPointZ = 18,
            PointM = 21, PolyLineM = 23, PolygonM = 25, MultiPointM = 28, MultiPatch = 31
        }

        public struct Vertex
        {
            public double X;
            public double Y;
        }

        public class AttributeDefinition
        {
            public string Name { get; internal set; }
            public AttributeTypes Type { get; internal set; }
            /// <summary>
            /// Column position passed to every native read; set to the loop index at Open.
            /// </summary>
            internal int Index;
        }

        // a field's value; ToString() gives its text
        public class AttributeValue
        {
            private readonly string m_szText;

            internal AttributeValue(string szText)
            {
                m_szText = szText;
            }

            public override string ToString()
            {
                return m_szText;
            }
        }

        public class Shape
        {
            public class Part : List<Vertex> { }
            public class PartList : List<Part> { }

            /// <summary>
            /// A key into the static handle table rather than a pointer, so a Shape can read
            /// attributes only while its ShapeFile is still open.
            /// </summary>
            private readonly uint m_hDBF;
            private readonly int m_iRecord;

            internal Shape(ShapeTypes eType, uint hDBF, int iRecord)
            {
                Type = eType;
                Parts = new PartList();
                m_hDBF = hDBF;
                m_iRecord = iRecord;
            }

            public ShapeTypes Type { get; private set; }
            public PartList Parts { get; private set; }

            // null for a NULL field
            public AttributeValue GetAttribute(AttributeDefinition attribute)
            {
                IntPtr hDBF = Native(m_hDBF);
                // NULL is checked first so that an empty field comes back as null and not as empty
                // text.
                if (DBFIsAttributeNULL(hDBF, m_iRecord, attribute.Index) != 0)
                    return null;
                // PtrToStringAnsi copies the text into a managed string at once, because the
                // native buffer belongs to shapelib.
                return new AttributeValue(Marshal.PtrToStringAnsi(NativeDBFReadStringAttribute(hDBF, m_iRecord, attribute.Index)));
            }
        }

        public class ShapeFile : IDisposable
        {
            private IntPtr m_hSHP;

            public uint DbfHandle { get; private set; }
            public AttributeDefinition[] Attributes { get; private set; }

            public static ShapeFile Open(string fileName, AccessModes mode, out string error)
            {
                error = null;
                string szPath = LocalPath(fileName);
                IntPtr hSHP = SHPOpen(szPath, "rb");
                if (hSHP == IntPtr.Zero)
                {
                    error = "Unable to open shape file " + fileName;
                    return null;
                }
                int nFields = 0, nRecords = 0;
                // On failure OpenDBF returns 0 with both counts 0, and the shape handle opened
                // above is closed before returning, so nothing stays open.
                uint hDBF = OpenDBF(szPath, mode, ref nFields, ref nRecords);
                if (hDBF == 0)
                {
                    SHPClose(hSHP);
                    error = "Unable to open the DBF file of " + fileName;
                    return null;
                }
                ShapeFile shapeFile = new ShapeFile();
                shapeFile.m_hSHP = hSHP;
                shapeFile.DbfHandle = hDBF;
                shapeFile.Attributes = new AttributeDefinition[nFields];
                // nWidth and nDecimals are overwritten for each field and then dropped; only name,
                // type and index are kept.
                int nWidth = 0, nDecimals = 0;
                for (int i = 0; i < nFields; i++)
                    shapeFile.Attributes[i] = DBFGetFieldAttribute(hDBF, i, ref nWidth, ref nDecimals);
                return shapeFile;
            }

            public IEnumerable<Shape> GetAllShapes()
            {
                int nEntities, nShapeType;
                // Only the entity count is used. The shape type and the two bound arrays are
                // discarded, but shapelib writes four doubles into each array, so each needs at
                // least that length.
                SHPGetInfo(m_hSHP, out nEntities, out nShapeType, new double[4], new double[4]);
                List<Shape> shapes = new List<Shape>();
                for (int i = 0; i < nEntities; i++)
                {
                    IntPtr pObject = SHPReadObject(m_hSHP, i);
                    SHPObject obj = (SHPObject)Marshal.PtrToStructure(pObject, typeof(SHPObject));
                    Shape shape = new Shape((ShapeTypes)obj.nSHPType, DbfHandle, i);
                    double[] adfX = new double[obj.nVertices];
                    double[] adfY = new double[obj.nVertices];
                    // At least one slot, so anStart[0] exists and is 0 for shapes that have no
                    // part table.
                    int[] anStart = new int[Math.Max(obj.nParts, 1)];
                    if (obj.nVertices > 0)
                    {
                        Marshal.Copy(obj.padfX, adfX, 0, obj.nVertices);
                        Marshal.Copy(obj.padfY, adfY, 0, obj.nVertices);
                    }
                    if (obj.nParts > 0)
                        Marshal.Copy(obj.panPartStart, anStart, 0, obj.nParts);
                    int nParts = (obj.nParts > 0 || obj.nVertices == 0) ? obj.nParts : 1; // points: one part of all vertices
                    for (int j = 0; j < nParts; j++)
                    {
                        // Each part ends where the next one starts and the last ends at nVertices:
                        // with nParts 2, anStart {0, 5} and 9 vertices, part 0 takes 0..4 and part
                        // 1 takes 5..8. A null shape (0 vertices, 0 parts) gets no parts.
                        int nEnd = (j + 1 < nParts) ? anStart[j + 1] : obj.nVertices;
                        Shape.Part part = new Shape.Part();
                        for (int k = anStart[j]; k < nEnd; k++)
                            part.Add(new Vertex { X = adfX[k], Y = adfY[k] });
                        shape.Parts.Add(part);
                    }
                    // Freed only after adfX, adfY and anStart hold managed copies; nothing later
                    // reads pObject.
                    SHPDestroyObject(pObject);
                    shapes.Add(shape);
                }
                return shapes;
            }

            public void Dispose()
            {
                // The pointer is zeroed after closing, so a second Dispose does nothing; the DBF
                // is closed only on that first pass.
                if (m_hSHP != IntPtr.Zero)
                {
                    SHPClose(m_hSHP);
                    m_hSHP = IntPtr.Zero;
                    CloseDBF(DbfHandle);
                }
            }
        }
        #endregion

        #region DBF functions
        /// <summary>
        /// Static and shared by every ShapeFile and caller; each access takes its lock.
        /// </summary>
        private static readonly Dictionary<uint, IntPtr> m_DbfHandles = new Dictionary<uint, IntPtr>();
        private static uint m_nLastHandle = 0;

        private static string LocalPath(string fileName)
        {
            return fileName.Replace('\\', '/');
        }

        private static IntPtr Native(uint hDBF)
        {
            IntPtr p;
            lock (m_DbfHandles)
                return m_DbfHandles.TryGetValue(hDBF, out p) ? p : IntPtr.Zero;
        }

        // 0 when the file cannot be opened
        public static uint DBFOpen(string fileName, string access)
        {
            IntPtr p = NativeDBFOpen(LocalPath(fileName), access);
            if (p == IntPtr.Zero)
                return 0;
            lock (m_DbfHandles)
            {
                // Pre-increment makes the first handle 1, so 0 never names an open file, can
                // report failure, and finds nothing in Native.
                m_DbfHandles[++m_nLastHandle] = p;
                return m_nLastHandle;
            }
        }

        public static uint OpenDBF(string fileName, AccessModes mode, ref int nFields, ref int nRecords)
        {
            uint hDBF = DBFOpen(fileName, "rb");
            // After a failed open hDBF is 0, Native finds no pointer, and both counts come back 0
            // without any native call.
            nFields = DBFGetFieldCount(hDBF);
            nRecords = DBFGetRecordCount(hDBF);
            return hDBF;
        }

        public static void CloseDBF(uint hDBF)
        {
            IntPtr p = Native(hDBF);
            // An unknown or already closed handle returns here, so closing twice reaches DBFClose
            // only once.
            if (p == IntPtr.Zero)
                return;
            lock (m_DbfHandles)
                m_DbfHandles.Remove(hDBF);
            DBFClose(p);
        }

        public static int DBFGetRecordCount(uint hDBF)
        {
            IntPtr p = Native(hDBF);
            return (p == IntPtr.Zero) ? 0 : NativeDBFGetRecordCount(p);
        }

        public static int DBFGetFieldCount(uint hDBF)
        {
            IntPtr p = Native(hDBF);
            return (p == IntPtr.Zero) ? 0 : NativeDBFGetFieldCount(p);
        }

        // logical and date fields read as text
        public static AttributeDefinition DBFGetFieldAttribute(uint hDBF, int iField, ref int nWidth, ref int nDecimals)
        {
            // Room for the longest DBF field name plus its terminating zero; TrimEnd drops the
            // unused zero bytes.
            byte[] szName = new byte[12];
            int nType = DBFGetFieldInfo(Native(hDBF), iField, szName, out nWidth, out nDecimals);
            AttributeDefinition definition = new AttributeDefinition();
            // ASCII decoding turns any byte above 127 into '?'.
            definition.Name = System.Text.Encoding.ASCII.GetString(szName).TrimEnd('\0');
            definition.Type = (nType <= 2) ? (AttributeTypes)nType : (nType <= 4) ? AttributeTypes.String : AttributeTypes.Invalid;
            definition.Index = iField;
            return definition;
        }

        /// <summary>
        /// Returns shapelib's own buffer; the caller must copy it, as GetAttribute does, before the
        /// next string read.
        /// </summary>
        public static IntPtr DBFReadStringAttribute(uint hDBF, int iRecord, int iField)
        {
            return NativeDBFReadStringAttribute(Native(hDBF), iRecord, iField);
        }

        public static int DBFReadIntegerAttribute(uint hDBF, int iRecord, int iField)
        {
            return NativeDBFReadIntegerAttribute(Native(hDBF), iRecord, iField);
        }

        public static double DBFReadDoubleAttribute(uint hDBF, int iRecord, int iField)
        {
            return NativeDBFReadDoubleAttribute(Native(hDBF), iRecord, iField);
        }
        #endregion
    }
}
