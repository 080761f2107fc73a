/*
 * Checks the shapefile and DBF readers against files made by shapelib's command-line tools, and
 * supplies the file-making helpers the loader tests share. Tool runs one tool in a folder and
 * fails on a nonzero exit. Polygons and Dbf are built on Tool, and MakeLeases combines them into a
 * two-shape lease file with three attributes. The tests read shapes, parts, vertices and attribute
 * values through the shape file object, read the same DBF by handle, and open a missing file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using EgShapeLib;
using Xunit;

namespace FenlaLin.Tests
{
    // shapefiles made with shapelib's own tools (Debian package shapelib)
    public class ShapeFileTests : IDisposable
    {
        private readonly string m_szFolder = Path.Combine(Path.GetTempPath(), "FenlaLinShp" + Guid.NewGuid().ToString("N"));

        public ShapeFileTests()
        {
            Directory.CreateDirectory(m_szFolder);
        }

        public void Dispose()
        {
            Directory.Delete(m_szFolder, true);
        }

        internal static void Tool(string szFolder, string szTool, params string[] args)
        {
            // The tool is found by name on the search path and runs in the given folder, so file
            // names stay relative.
            ProcessStartInfo info = new ProcessStartInfo(szTool) { WorkingDirectory = szFolder, UseShellExecute = false };
            foreach (string arg in args)
                info.Arguments += "\"" + arg + "\" ";
            using (Process process = Process.Start(info))
            {
                // Waiting here stops the next step from reading files the tool may still be
                // writing.
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        // two polygons, the first with two parts
        internal static void Polygons(string folder, string name)
        {
            Tool(folder, "shpcreate", name, "polygon");
            // The + starts a new part. Each ring repeats its first vertex, so both parts have four
            // vertices.
            Tool(folder, "shpadd", name, "-90", "29", "-90", "30", "-89", "30", "-90", "29", "+", "-88", "31", "-88", "32", "-87.5", "31", "-88", "31");
            Tool(folder, "shpadd", name, "-91", "28", "-91", "28.5", "-90.5", "28.5", "-91", "28");
        }

        // a DBF file, named with the upper-case extension that the loaders ask for
        internal static void Dbf(string folder, string name, string[] fields, params string[][] records)
        {
            // Fields are given as -s name width or -n name width decimals, and each record lists
            // its values in field order.
            Tool(folder, "dbfcreate", new[] { name }.Concat(fields).ToArray());
            foreach (string[] record in records)
                Tool(folder, "dbfadd", new[] { name }.Concat(record).ToArray());
            File.Move(Path.Combine(folder, name + ".dbf"), Path.Combine(folder, name + ".DBF"));
        }

        // fields NAME (text), CODE (integer), AREA (float)
        private string MakeLeases()
        {
            Polygons(m_szFolder, "lease");
            Dbf(m_szFolder, "lease", new[] { "-s", "NAME", "20", "-n", "CODE", "5", "0", "-n", "AREA", "10", "3" },
                new[] { "Lease A", "12", "1.5" }, new[] { "B", "7", "2.25" });
            // The returned path uses backslashes throughout, including in the temp folder part.
            return m_szFolder.Replace('/', '\\') + "\\lease.shp";
        }

        [Fact]
        public void ShapeFile_ReadsPartsVerticesAndAttributes()
        {
            string szError;
            IO.ShapeFile file = IO.ShapeFile.Open(MakeLeases(), IO.AccessModes.Default, out szError);
            Assert.NotNull(file);
            List<IO.Shape> shapes = new List<IO.Shape>(file.GetAllShapes());

            Assert.Equal(2, shapes.Count);
            Assert.Equal(IO.ShapeTypes.Polygon, shapes[0].Type);
            Assert.Equal(2, shapes[0].Parts.Count);
            Assert.Single(shapes[1].Parts);
            IO.Shape.Part second = shapes[0].Parts[1];
            Assert.Equal(4, second.Count);
            // Vertex 1 of the second part is the second point after the +, which is (-88, 32).
            Assert.Equal(-88.0, second[1].X);
            Assert.Equal(32.0, second[1].Y);

            Assert.Equal(new[] { "NAME", "CODE", "AREA" }, Array.ConvertAll(file.Attributes, a => a.Name));
            Assert.Equal(new[] { IO.AttributeTypes.STRING, IO.AttributeTypes.Integer, IO.AttributeTypes.FLOAT },
                         Array.ConvertAll(file.Attributes, a => a.Type));
            Assert.Equal("Lease A", shapes[0].GetAttribute(file.Attributes[0]).ToString());
            Assert.Equal("7", shapes[1].GetAttribute(file.Attributes[1]).ToString());
            // A float field keeps its declared three decimals as text, so 2.25 reads as 2.250.
            Assert.Equal("2.250", shapes[1].GetAttribute(file.Attributes[2]).ToString());
            file.Dispose();

            Tool(m_szFolder, "shpcreate", "wells", "point");
            Tool(m_szFolder, "shpadd", "wells", "-90.5", "28.25");
            Dbf(m_szFolder, "wells", new[] { "-n", "ID", "5", "0" }, new[] { "1" });
            IO.ShapeFile points = IO.ShapeFile.Open(Path.Combine(m_szFolder, "wells.shp"), IO.AccessModes.Default, out szError);
            // A point file holds one shape with one part of one vertex.
            IO.Vertex point = points.GetAllShapes().Single().Parts.Single().Single();
            Assert.Equal(new[] { -90.5, 28.25 }, new[] { point.X, point.Y });
            points.Dispose();
        }

        [Fact]
        public void DbfFunctions_ReadFieldsAndValuesByHandle()
        {
            string szFile = MakeLeases().Replace(".shp", ".DBF");
            int nFields = 0, nRecords = 0;
            uint hDBF = IO.OpenDBF(szFile, IO.AccessModes.READ, ref nFields, ref nRecords);
            Assert.Equal(3, nFields);
            Assert.Equal(2, nRecords);

            int nWidth = 0, nDecimals = 0;
            // Field index 2 is AREA. Its width and decimals come back through the ref arguments as
            // declared, 10 and 3.
            IO.AttributeDefinition area = IO.DBFGetFieldAttribute(hDBF, 2, ref nWidth, ref nDecimals);
            Assert.Equal("AREA", area.Name);
            // Read by handle, the same field reports Double, whereas the shape file's attribute
            // list reports FLOAT.
            Assert.Equal(IO.AttributeTypes.Double, area.Type);
            Assert.Equal(10, nWidth);
            Assert.Equal(3, nDecimals);

            // Record and field indices start at zero. The string comes back as a pointer and is
            // read as ANSI text.
            Assert.Equal("Lease A", Marshal.PtrToStringAnsi(IO.DBFReadStringAttribute(hDBF, 0, 0)));
            Assert.Equal(12, IO.DBFReadIntegerAttribute(hDBF, 0, 1));
            Assert.Equal(2.25, IO.DBFReadDoubleAttribute(hDBF, 1, 2));
            IO.CloseDBF(hDBF);

            uint hSecond = IO.DBFOpen(szFile, "rb");
            // A second open, made after the first handle is closed, gives a different handle
            // value.
            Assert.NotEqual(hDBF, hSecond);
            Assert.Equal(2, IO.DBFGetRecordCount(hSecond));
            Assert.Equal(3, IO.DBFGetFieldCount(hSecond));
            IO.CloseDBF(hSecond);
        }

        [Fact]
        public void ShapeFile_OpenMissingFileGivesNullAndError()
        {
            string szError;
            string szFile = Path.Combine(m_szFolder, "none.shp");
            Assert.Null(IO.ShapeFile.Open(szFile, IO.AccessModes.Normal, out szError));
            // The error text names the path that failed to open.
            Assert.Contains(szFile, szError);
        }
    }
}
