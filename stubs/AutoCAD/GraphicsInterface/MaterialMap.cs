// Stand-in for the AutoCAD API, written from the plug-ins' calls: a material's maps, colours and
// components (state only: what the code sets, it can read back; nothing is rendered).
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public enum Projection { InheritProjection = 0, Planar = 1, Box = 2, Cylinder = 3, Sphere = 4 }
    public enum Tiling { InheritTiling = 0, Tile = 1, Crop = 2, Clamp = 3, Mirror = 4 }
    public enum AutoTransform { InheritAutoTransform = 0, None = 1, TransformObject = 2, TransformModel = 4 }
    public enum Method { UseCurrent = 0, Override = 1 }

    public partial class Mapper
    {
        public Mapper() { }
        public Mapper(Projection projection, Tiling uTiling, Tiling vTiling, AutoTransform autoTransform, Matrix3d transform)
        {
            Projection = projection; UTiling = uTiling; VTiling = vTiling; AutoTransform = autoTransform; Transform = transform;
        }
        public Projection Projection { get; }
        public Tiling UTiling { get; }
        public Tiling VTiling { get; }
        public AutoTransform AutoTransform { get; }
        public Matrix3d Transform { get; } = Matrix3d.Identity;
    }

    public partial class MaterialTexture { }
    public partial class ImageFileTexture : MaterialTexture
    {
        public ImageFileTexture() { }
        public string SourceFileName { get; set; } = "";
    }

    public partial class MaterialMap
    {
        public MaterialMap() { }
        public MaterialTexture Texture { get; set; }
        public double BlendFactor { get; set; } = 1.0;
        public Mapper Mapper { get; set; } = new Mapper();
    }

    public partial class MaterialColor
    {
        public MaterialColor() { }
        public MaterialColor(Method method, double factor, EntityColor color) { Method = method; Factor = factor; Color = color; }
        public Method Method { get; }
        public double Factor { get; } = 1.0;
        public EntityColor Color { get; }
    }

    public partial class MaterialDiffuseComponent
    {
        public MaterialDiffuseComponent(MaterialColor color, MaterialMap map) { Color = color; Map = map; }
        public MaterialColor Color { get; }
        public MaterialMap Map { get; }
    }

    public partial class MaterialSpecularComponent
    {
        public MaterialSpecularComponent(MaterialColor color, MaterialMap map, double glossFactor) { Color = color; Map = map; Glossiness = glossFactor; }
        public MaterialColor Color { get; }
        public MaterialMap Map { get; }
        public double Glossiness { get; }
    }

    public partial class MaterialOpacityComponent
    {
        public MaterialOpacityComponent(double percentage, MaterialMap map) { Percentage = percentage; Map = map; }
        public double Percentage { get; }
        public MaterialMap Map { get; }
    }

    public partial class MaterialRefractionComponent
    {
        public MaterialRefractionComponent(double index, MaterialMap map) { Index = index; Map = map; }
        public double Index { get; }
        public MaterialMap Map { get; }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    using Autodesk.AutoCAD.GraphicsInterface;

    public partial class Material
    {
        internal MaterialDiffuseComponent diffuse;
        internal MaterialSpecularComponent specular;
        internal MaterialRefractionComponent refraction;
        internal MaterialOpacityComponent opacity;
        internal MaterialColor ambient;
        internal MaterialMap reflection, bump;
        internal double reflectivity, selfIllumination, translucence;
        public MaterialDiffuseComponent Diffuse { get { return diffuse; } set { AssertWriteEnabled(); diffuse = value; } }
        public MaterialSpecularComponent Specular { get { return specular; } set { AssertWriteEnabled(); specular = value; } }
        public MaterialRefractionComponent Refraction { get { return refraction; } set { AssertWriteEnabled(); refraction = value; } }
        public MaterialOpacityComponent Opacity { get { return opacity; } set { AssertWriteEnabled(); opacity = value; } }
        public MaterialColor Ambient { get { return ambient; } set { AssertWriteEnabled(); ambient = value; } }
        public MaterialMap Reflection { get { return reflection; } set { AssertWriteEnabled(); reflection = value; } }
        public MaterialMap Bump { get { return bump; } set { AssertWriteEnabled(); bump = value; } }
        public double Reflectivity { get { return reflectivity; } set { AssertWriteEnabled(); reflectivity = value; } }
        public double SelfIllumination { get { return selfIllumination; } set { AssertWriteEnabled(); selfIllumination = value; } }
        public double Translucence { get { return translucence; } set { AssertWriteEnabled(); translucence = value; } }
    }
}
