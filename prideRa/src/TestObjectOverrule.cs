using Autodesk.AutoCAD.DatabaseServices;

namespace prideRa
{
    /// <summary>
    /// The object overrule that OOO switches on and off. Its override calls the base class, so
    /// objects behave as their own while it is registered.
    /// </summary>
    public class TestObjectOverrule : ObjectOverrule
    {
        /// <summary>
        /// Erases or unerases the object.
        /// </summary>
        public override void Erase(DBObject dbObject, bool erasing)
        {
            base.Erase(dbObject, erasing);
        }

        /// The overrule instance
        public static TestObjectOverrule theOverrule = new TestObjectOverrule();

        /// Overruling state
        public static bool overruling = false;
    }
}
