// Stand-in for the AutoCAD API, written from the plug-ins' calls: a material's components (state
// only; the name, description and the material dictionary are in Blocks.cs).
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.DatabaseServices
{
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
