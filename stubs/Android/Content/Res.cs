// Stands in for Mono.Android's Android.Content.Res: the app's assets and resources. The screen is fixed
// (1080 x 1920 px at density 3, i.e. 360 x 640 dp). Resources are the files of the Android head's
// Resources/ folder (drawable, mipmap, values/dimens.xml) and assets those of its Assets/ folder, both looked
// up beside the running program; resource ids are handed out by name as they are asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Util;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static string Folder => Path.Combine(AppContext.BaseDirectory, "Assets");

        public Stream Open(string fileName) => System.IO.File.OpenRead(Path.Combine(Folder, fileName));
    }

    public class Resources : Java.Lang.Object
    {
        internal static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        static readonly List<(string Type, string Name)> ids = new List<(string, string)>();
        const int FirstId = 0x7f500000;

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { Density = 3, WidthPixels = 1080, HeightPixels = 1920 };

        public Android.Graphics.Color GetColor(int id) =>
            id == Android.Resource.Color.White ? Android.Graphics.Color.White : throw new NotFoundException(id);

        /// <summary>Returns 0 when there is no such resource, as Android does.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (defType == "dimen" ? Dimension(name) == null : FindFile(defType, name) == null)
                return 0;
            lock (ids)
            {
                var index = ids.IndexOf((defType, name));
                if (index < 0)
                {
                    ids.Add((defType, name));
                    index = ids.Count - 1;
                }
                return FirstId + index;
            }
        }

        public int GetDimensionPixelSize(int id)
        {
            var value = Dimension(Name(id, "dimen")) ?? throw new NotFoundException(id);
            var dp = Regex.Match(value, @"^([0-9.]+)(dp|dip|px)$");
            if (!dp.Success)
                throw new NotFoundException(id);
            var number = double.Parse(dp.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            return (int)Math.Round(dp.Groups[2].Value == "px" ? number : number * DisplayMetrics.Density);
        }

        /// <summary>The file of a drawable or mipmap id: by name for ids handed out here, otherwise by the name of
        /// the field with that value in the app's Resource designer (Resource.Drawable or Resource.Mipmap).</summary>
        internal string FilePath(int id)
        {
            foreach (var type in new[] { "drawable", "mipmap" })
            {
                var name = Name(id, type);
                if (name != null)
                    return FindFile(type, name);
            }
            return null;
        }

        string Name(int id, string type)
        {
            lock (ids)
            {
                var index = id - FirstId;
                if (index >= 0 && index < ids.Count)
                    return ids[index].Type == type ? ids[index].Name : null;
            }
            var kind = char.ToUpper(type[0]) + type.Substring(1);
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .Where(t => t.Name == kind && t.DeclaringType?.Name == "Resource")
                .SelectMany(t => t.GetFields())
                .Where(f => f.IsLiteral && f.FieldType == typeof(int) && (int)f.GetRawConstantValue() == id)
                .Select(f => f.Name)
                .FirstOrDefault();
        }

        static string FindFile(string type, string name)
        {
            var folder = Path.Combine(Folder, type);
            if (!Directory.Exists(folder))
                return null;
            return Directory.EnumerateFiles(folder).FirstOrDefault(f => Path.GetFileName(f).Split('.')[0] == name);
        }

        static string Dimension(string name)
        {
            var file = Path.Combine(Folder, "values", "dimens.xml");
            if (name == null || !System.IO.File.Exists(file))
                return null;
            var match = Regex.Match(System.IO.File.ReadAllText(file), "<dimen name=\"" + Regex.Escape(name) + "\">([^<]*)</dimen>");
            return match.Success ? match.Groups[1].Value.Trim() : null;
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(int id) : base("Resource ID #0x" + id.ToString("x"))
            {
            }
        }
    }
}
