// Stand-in for the CAD host's drawing (.dwg) storage: a plain-text drawing file of tab-separated
// records, one a line (format in README.md). Reads and writes the named views, the current view and
// clip, the point clouds and the registration groups with their reference points.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace HostMgd.ApplicationServices
{
    public class DrawingFile
    {
        public class View
        {
            public long Handle;
            public string Name = "";
            public double CenterX;
            public double CenterY;
            public double Height = 1;
            public double Width = 1;
            public long Parent;
            public string Clip = "";

            public View Clone()
            {
                return (View)MemberwiseClone();
            }
        }

        public class Cloud
        {
            public string Name = "";
            public double[] Transformation = Identity();
        }

        public class Point
        {
            public string Name = "";
            public double X;
            public double Y;
            public double Z;
        }

        public class Group
        {
            public string Name = "";
            public bool Visible = true;
            public List<Point> Points = new List<Point>();
        }

        public List<View> Views = new List<View>();
        public View Current = new View();
        public List<Cloud> Clouds = new List<Cloud>();
        public List<Group> Groups = new List<Group>();

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static double[] Identity()
        {
            return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        }

        public static DrawingFile Read(string path)
        {
            var file = new DrawingFile();
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split('\t');
                switch (f[0])
                {
                    case "view":
                        file.Views.Add(new View
                        {
                            Handle = long.Parse(f[1], NumberStyles.HexNumber, Inv), Name = f[2],
                            CenterX = Num(f[3]), CenterY = Num(f[4]), Height = Num(f[5]), Width = Num(f[6]),
                            Parent = long.Parse(f[7], NumberStyles.HexNumber, Inv), Clip = f[8]
                        });
                        break;
                    case "current":
                        file.Current = new View
                        {
                            CenterX = Num(f[1]), CenterY = Num(f[2]), Height = Num(f[3]), Width = Num(f[4]), Clip = f[5]
                        };
                        break;
                    case "cloud":
                        file.Clouds.Add(new Cloud { Name = f[1], Transformation = f[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(Num).ToArray() });
                        break;
                    case "group":
                        file.Groups.Add(new Group { Name = f[1], Visible = f[2] == "1" });
                        break;
                    case "point":
                        file.Groups.Last().Points.Add(new Point { Name = f[1], X = Num(f[2]), Y = Num(f[3]), Z = Num(f[4]) });
                        break;
                    default:
                        throw new FormatException();
                }
            }
            return file;
        }

        public void Write(string path)
        {
            var lines = new List<string>();
            foreach (View v in Views)
                lines.Add(string.Join("\t", "view", v.Handle.ToString("X", Inv), v.Name, Str(v.CenterX), Str(v.CenterY),
                    Str(v.Height), Str(v.Width), v.Parent.ToString("X", Inv), v.Clip));
            lines.Add(string.Join("\t", "current", Str(Current.CenterX), Str(Current.CenterY), Str(Current.Height), Str(Current.Width), Current.Clip));
            foreach (Cloud c in Clouds)
                lines.Add(string.Join("\t", "cloud", c.Name, string.Join(" ", c.Transformation.Select(Str))));
            foreach (Group g in Groups)
            {
                lines.Add(string.Join("\t", "group", g.Name, g.Visible ? "1" : "0"));
                foreach (Point p in g.Points)
                    lines.Add(string.Join("\t", "point", p.Name, Str(p.X), Str(p.Y), Str(p.Z)));
            }
            File.WriteAllLines(path, lines);
        }

        private static double Num(string s)
        {
            return double.Parse(s, NumberStyles.Float, Inv);
        }

        private static string Str(double d)
        {
            return d.ToString("R", Inv);
        }
    }
}
