// Stand-in for the AutoCAD API, written from the plug-ins' calls: the material parts of the graphics
// interface (maps, colours and the diffuse, specular, opacity and refraction components). State only:
// what the code sets, it can read back; nothing is rendered.
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public enum Projection { Planar = 1, Box = 2, Cylinder = 3, Sphere = 4, InheritProjection = 0 }
    public enum Tiling { InheritTiling = 0, Tile = 1, Crop = 2, Clamp = 3, Mirror = 4 }
    public enum AutoTransform { InheritAutoTransform = 0, None = 1, Object = 2, Model = 4, TransformObject = 2 }
    public enum Method { UseCurrent = 0, Override = 1 }

    public partial class Mapper
    {
        public Mapper(Projection projection, Tiling uTiling, Tiling vTiling, AutoTransform autoTransform, Matrix3d transform)
        {
            Projection = projection; UTiling = uTiling; VTiling = vTiling; AutoTransform = autoTransform; Transform = transform;
        }
        public Projection Projection { get; }
        public Tiling UTiling { get; }
        public Tiling VTiling { get; }
        public AutoTransform AutoTransform { get; }
        public Matrix3d Transform { get; }
    }

    public abstract partial class MaterialTexture { }
    public partial class ImageFileTexture : MaterialTexture { }

    public partial class MaterialMap { }

    public partial class MaterialColor
    {
        public MaterialColor(Method method, double factor, EntityColor color) { Method = method; Factor = factor; Color = color; }
        public Method Method { get; }
        public double Factor { get; }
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
        public MaterialSpecularComponent(MaterialColor color, MaterialMap map, double gloss) { Color = color; Map = map; Gloss = gloss; }
        public MaterialColor Color { get; }
        public MaterialMap Map { get; }
        public double Gloss { get; }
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
