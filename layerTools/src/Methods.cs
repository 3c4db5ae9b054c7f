using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Path = Autodesk.AutoCAD.Geometry.Path;

namespace layerTools {
/// <summary>
/// This class contains methods that
///   are used to create an array of layer names
///   and some other layer-based tools.
/// </summary>
    public class Methods
    {
    /// <summary>
    /// This method returns a list of all layers
    /// </summary>

        public static LayerTableRecord[] getAllLayers(Database db)
    {
        // A null database falls back to the active document's database.
        if (db == null)
            db = Application.DocumentManager.MdiActiveDocument.Database;

LayerTableRecord[] layers = new LayerTableRecord[0];
using (Transaction tr = db.TransactionManager.StartTransaction()) {
    LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
        ObjectId id = lt.Id;
        foreach (ObjectId objId in lt)
        {
            LayerTableRecord layerRec = (LayerTableRecord)tr.GetObject(objId, OpenMode.ForRead);
            // The array grows by one per record, so it always holds exactly the layers visited.
            // Three layers give sizes 1, 2, 3.
            layers = (LayerTableRecord[])Common.Methods.ResizeArray(layers, (layers.Count()+1));
            layers[layers.Count() - 1] = layerRec;
        }
        tr.Commit();
    }
    return layers;
    }

    public static string[] allLayerNames(bool sorted, Database db)
    {
        if (db == null)
            db = Application.DocumentManager.MdiActiveDocument.Database;

        // Slot 0 is filled first without resizing, and each later layer grows the array by one.
        // The result has one name per layer, in table order unless sorted.
        string[] layers = new string[1];
        using (Transaction tr = db.TransactionManager.StartTransaction()) {
            LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
            ObjectId id = lt.Id;
            int i = 0;
            foreach (ObjectId objId in lt)
            {
                LayerTableRecord layerRec = (LayerTableRecord)tr.GetObject(objId, OpenMode.ForRead);
                if(i>0)
                    layers = (string[])Common.Methods.ResizeArray(layers, i + 1);
                layers[i] = layerRec.Name;
                i++;
            }

            tr.Commit();
            tr.Dispose();
        }
        // Sorting uses the default string comparer, so the order is culture-sensitive.
        if (sorted)
            Array.Sort(layers);
        return layers;
    }

    /// <summary>
    /// This method lets you turn all the layers on, off, frozen, thawed, locked
    /// or unlocked.
    /// If you want to see all entities in all layers after this
    /// you must say so with allVisible = true.
    /// </summary>
    /// <param name="caseSwitch">
    /// case 0 = turn all layers on
    ///        1 = turn all layers off (except the current layer)
    ///        2 = thaw layers
    ///        3 = freeze layers (except the current layer)
    ///        4 = freeze Xref Layers (those whose name contains a "|")
    ///        5 = unlock layers
    ///        6 = lock layers (except the current layer)
    /// </param>
    /// <param name="allVisible">
    /// If true, all entities are made
    ///                visible if hidden for some reason.
    /// </param>
    /// <param name="doRegen">If true, a regen will be performed before the changes are committed</param>
    public static void layersAllDoIt(int caseSwitch, bool allVisible, bool doRegen)
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;
        Database db = doc.Database;

        using (Transaction trans = db.TransactionManager.StartTransaction()) {
            LayerTable layers = trans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
            foreach (ObjectId id in layers) { // cycle through all layers
                // Every layer is opened for write, even where the chosen case changes nothing on
                // it.
                LayerTableRecord layer = (LayerTableRecord)trans.GetObject(id, OpenMode.ForWrite);
                switch(caseSwitch){
                case 0: // all on
                    if (layer.IsOff)
                        layer.IsOff = false;
                    break;
                case 1: // all off
                    // The current layer is left on, thawed and unlocked, because the database's
                    // current layer (Clayer) is skipped for off, freeze and lock.
                    if (db.Clayer != layer.ObjectId)
                        if (!layer.IsOff)
                            layer.IsOff = true;
                    break;
                case 2: // all thaw
                    if (layer.IsFrozen)
                        layer.IsFrozen=false;
                    break;
                case 3: // all freeze
                    if (db.Clayer != layer.ObjectId)
                        if (!layer.IsFrozen)
                            layer.IsFrozen = true;
                    break;
                case 4: // all freeze xrefs
                    // Only names containing "|" are affected, which marks them as xref-dependent
                    // layers.
                    if (layer.Name.Contains("|"))
                        if (!layer.IsFrozen)
                            layer.IsFrozen = true;
                    break;
                case 5: // all unlock
                    if (layer.IsLocked)
                        layer.IsLocked = false;
                    break;
                case 6: // lock
                    if(db.Clayer!=layer.ObjectId)
                        if (!layer.IsLocked)
                            layer.IsLocked = true;
                    break;
                }
            } // end foreach
            // allEntitiesVisible starts its own transaction, which nests inside this one. Its
            // changes become permanent only when this outer transaction commits.
            if (allVisible)
                allEntitiesVisible();
            // The regen runs before the commit, so it sees the changes made in this open
            // transaction.
            if (doRegen)
                doc.Editor.Regen();
            trans.Commit();
            trans.Dispose();
        }
    }

    /// <summary>
    /// This method creates a new layer in the current drawing
    /// </summary>
    /// <param name="layerColor">The color assigned to the layer</param>
    /// <param name="layerLineType">The linetype assigned to the layer</param>
    /// <param name="layerDescription">The description assigned to the layer</param>
    public static LayerTableRecord createLayer(string layerName, Color layerColor, LinetypeTableRecord layerLineType, string layerDescription)
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Database db = doc.Database;
        LayerTableRecord layer = null;

        using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
        {
            try
            {
                // The table is opened for write so the new record can be added. A duplicate or
                // invalid name throws inside the try, and the method aborts and returns null.
                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                layer = new LayerTableRecord();
                layer.Name = layerName;
                layer.Color = layerColor;
                // layerLineType must not be null. A null here throws, and the catch turns it into
                // a null result.
                layer.LinetypeObjectId = layerLineType.ObjectId;
                lt.Add(layer);
                // The new record must be registered with the transaction before the commit, or it
                // would not be tied to the transaction and its changes.
                tr.AddNewlyCreatedDBObject(layer, true);
                layer.Description = layerDescription;

                tr.Commit();

            }
            catch
            {
                tr.Abort();
                return null;
            }
        }
        return layer;

        }

        public static void createLayer(string layerName, short layerColor, string layerLineType, string layerDescription)
        {
            // The short value is taken as an AutoCAD Color Index number.
            Color col = Color.FromColorIndex(ColorMethod.ByAci, layerColor);
            LinetypeTableRecord ltr = aCommon.Linetypes.getLinetype(layerLineType);
            createLayer(layerName, col, ltr, layerDescription);
        }

        public static void createLayer(string layerName)
        {
            // Defaults are ACI color 7 and the "Continuous" linetype with an empty description.
            Color col = Color.FromColorIndex(ColorMethod.ByAci, 7);
            LinetypeTableRecord ltr = aCommon.Linetypes.getLinetype("Continuous");
            createLayer(layerName, col, ltr, "");
        }

        public static void createLayer(string layerName, short colorNumber)
        {
            Color col = Color.FromColorIndex(ColorMethod.ByAci, colorNumber);
            LinetypeTableRecord ltr = aCommon.Linetypes.getLinetype("Continuous");
            createLayer(layerName, col, ltr, "");
        }

        /// <summary>
        /// This method modifies an existing layer in the current drawing.
        /// </summary>
        /// <param name="layerName">The current Layer Name</param>
        /// <param name="layerColor">The color assigned to the layer</param>
        /// <param name="layerLineType">The linetype assigned to the layer</param>
        /// <param name="layerPlottable">Sets whether or not the layer is plottable</param>
        /// <param name="layerDescription">The description assigned to the layer</param>
        public static LayerTableRecord modifyLayer(string layerName, Color layerColor, LinetypeTableRecord layerLineType, bool layerPlottable, string layerDescription)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;

            // The layer is read in its own earlier transaction. A missing name gives null, and the
            // ObjectId access below then throws into the catch, returning null.
            LayerTableRecord layer = getLayer(layerName);
            LayerTableRecord newLayer = null;

            using (Transaction tr = doc.Database.TransactionManager.StartTransaction()) {
                try {
                    newLayer = (LayerTableRecord)tr.GetObject(layer.ObjectId, OpenMode.ForWrite);
                    // A null color, linetype or description means "leave as is". A value equal to
                    // the current one is also skipped.
                    if(!(layerColor==null || layer.Color==layerColor))
                        newLayer.Color = layerColor;
                    if (!(layerLineType==null || layer.LinetypeObjectId==layerLineType.ObjectId))
                        newLayer.LinetypeObjectId = layerLineType.ObjectId;
                    // Plottability has no "leave as is" value. The shorter overloads pass the
                    // layer's current setting to keep it unchanged.
                    if (newLayer.IsPlottable != layerPlottable)
                        newLayer.IsPlottable = layerPlottable;
                    if (!(layerDescription == null || layer.Description==layerDescription))
                        newLayer.Description = layerDescription;
                    tr.Commit();
                }
                catch { 
                    // On any failure nothing is committed, but the record opened before the
                    // failure may still be returned.
                    tr.Abort(); 
                }
            }
            return newLayer;
        }

        public static LayerTableRecord modifyLayer(string layerName, Color layerColor, LinetypeTableRecord layerLineType, string layerDescription)
        {
            LayerTableRecord layer = getLayer(layerName);
            return modifyLayer(layerName, layerColor, layerLineType, layer.IsPlottable, layerDescription);
        }

        public static LayerTableRecord modifyLayer(string layerName, short colorNumber, string linetypeName)
        {
            LayerTableRecord layer = getLayer(layerName);
            return modifyLayer(layerName, Color.FromColorIndex(ColorMethod.ByAci, colorNumber), aCommon.Linetypes.getLinetype(linetypeName), layer.IsPlottable, null);
        }

        public static LayerTableRecord modifyLayer(string layerName, short colorNumber)
        {
            LayerTableRecord layer = getLayer(layerName);
            return modifyLayer(layerName, Color.FromColorIndex(ColorMethod.ByAci, colorNumber), null, layer.IsPlottable, null);
        }

        /// <summary>
        /// This function determines if a layer exists
        /// </summary>
        /// <param name="layerName">SymbolTableRecord name of the layer to query</param>
        public static bool existLayer(string layerName)
        {
            LayerTableRecord layer = getLayer(layerName);
            // Existence is decided by getLayer returning non-null, so invalid names also count as
            // not existing.
            if (layer != null)
                return true;
            return false;
       }

       public static LayerTableRecord getLayer(string layerName)
       {
        Document doc = Application.DocumentManager.MdiActiveDocument; 
        Database db = doc.Database;
        LayerTableRecord layerRec = null;
        // Names rejected by Common.valid.str skip the lookup and give null. A name missing from
        // the table throws in the indexer and is caught, which also gives null.
        if(Common.valid.str(layerName))
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction()) {
                try {
                    LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                    layerRec = (LayerTableRecord)tr.GetObject(lt[layerName], OpenMode.ForRead);
                    tr.Commit();
                }
                catch { 
                    tr.Abort(); 
                }
            }
        return layerRec;
       }

    public static void allEntitiesVisible()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;
        Database db = doc.Database;

        using (Transaction trans = db.TransactionManager.StartTransaction()) {
            // SelectAll gathers entities across the drawing, and each hidden one is opened for
            // write and made visible. An empty or cancelled selection changes nothing.
            PromptSelectionResult pResult = ed.SelectAll();
            if (pResult.Status == PromptStatus.OK && pResult.Value.Count > 0)
            {
                ObjectId[] entList = pResult.Value.GetObjectIds();
                foreach (ObjectId objId in entList) {
                    Entity en = (Entity)trans.GetObject(objId, OpenMode.ForWrite, false, true);
                    if (!en.Visible)
                        en.Visible = true;
                }
            }
            trans.Commit();
            trans.Dispose();
        }
    }

    /// <summary>
    /// This method turns a given layer on
    /// </summary>
        public static void layerOn(string layer)
        {
            setLayerState(layer, 0, false);
        }

    /// <summary>
    /// This method turns a given layer off
    /// </summary>
        public static void layerOff(string layer)
        {
            setLayerState(layer, 1, false);
        }

    /// <summary>
    /// This method thaws a given layer
    /// </summary>
        public static void layerThaw(string layer)
        {
            setLayerState(layer, 2, false);
        }

        /// <summary>
        /// This method freezes a given layer
        /// </summary>
        public static void layerFreeze(string layer)
        {
            setLayerState(layer, 3, false);
        }

    /// <summary>
    /// This method freezes an Xref layer
    /// </summary>
        public static void layerFreezeXref(string layer)
        {
            setLayerState(layer, 4, false);
        }

    /// <summary>
    /// This method unlocks a given layer
    /// </summary>
        public static void layerUnlock(string layer)
        {
            setLayerState(layer, 5, false);
        }

    /// <summary>
    /// This method locks a given layer
    /// </summary>
        public static void layerLock(string layer)
        {
            setLayerState(layer, 6, false);
        }
    // declaring this integer 'caseSwitch' allows us to "overload" this function
    // so we don't have 2 where the only difference is turning a layer on or off.
    /// <summary>
    /// This method sets the state of a given layer
    /// </summary>
    /// <param name="layer">Of type string, this is the name of the layer </param>
    /// <param name="caseSwitch">
    /// Of type int, this "switch" is all that is different
    /// between the 'layerOn' and 'layerOff' functions.
    /// 0 = LayerOn, 1 = LayerOff
    /// </param>
    /// <param name="doRegen">If true, a regen will be done before the changes are committed.</param>
        public static void setLayerState(string layer, int caseSwitch, bool doRegen)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            using (Transaction trans = db.TransactionManager.StartTransaction()) {
                LayerTable layers = trans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                // A missing layer name changes nothing, but the transaction is still committed and
                // the optional regen still runs.
                if (layers.Has(layer))
                {
                    try
                    {
                        LayerTableRecord layertableRec = (LayerTableRecord)trans.GetObject(layers[layer], OpenMode.ForWrite);
                        switch (caseSwitch)
                        {
                            case 0: // on
                                if (layertableRec.IsOff)
                                    layertableRec.IsOff = false;
                                break;
                            case 1: // off
                                // The current layer is never turned off, frozen or locked here.
                                // The same rule applies in layersAllDoIt.
                                if (db.Clayer != layertableRec.ObjectId)
                                    if (!layertableRec.IsOff)
                                        layertableRec.IsOff = true;
                                break;
                            case 2: // unfreeze
                                if (layertableRec.IsFrozen)
                                    layertableRec.IsFrozen = false;
                                break;
                            case 3: // freeze
                                if (db.Clayer != layertableRec.ObjectId)
                                    if (!layertableRec.IsFrozen)
                                        layertableRec.IsFrozen = true;
                                break;
                            case 4: // freeze xref layer(s)
                                // Case 4 freezes the named layer only when its name contains "|".
                                // Other names are left untouched.
                                if (layertableRec.Name.Contains("|"))
                                    if (!layertableRec.IsFrozen)
                                        layertableRec.IsFrozen = true;
                                break;
                            case 5: // unlock
                                if (layertableRec.IsLocked)
                                    layertableRec.IsLocked = false;
                                break;
                            case 6: // lock
                                if (db.Clayer != layertableRec.ObjectId)
                                    if (!layertableRec.IsLocked)
                                        layertableRec.IsLocked = true;
                                break;
                        }
                    }
                    catch
                    {
                        // we may get an error if we try to give the current layer some "layer-off" property
                    }
                }
                // The regen happens before the commit, inside the open transaction.
                if (doRegen)
                    doc.Editor.Regen();
                trans.Commit();
            }
        }

    /// <summary>
    /// Tells wether or not the given layer is on or not
    /// </summary>
    /// <param name="layer">Of type string, this is the name of the layer </param>
    /// <returns>Of type bool - true = on, false = off</returns>
        public static bool isLayerOn(string layer)
        {
            return isLayerState(layer, 0);
        }

        /// <summary>
        /// Tells wether or not the given layer is off or on
        /// </summary>
        /// <param name="layer">Of type string, this is the name of the layer </param>
        /// <returns>Of type bool - true = off, false = on</returns>
        public static bool isLayerOff(string layer)
        {
            return isLayerState(layer, 1);
        }

        /// <summary>
        /// Tells wether or not the given layer is thawed or frozen
        /// </summary>
        /// <param name="layer">Of type string, this is the name of the layer </param>
        /// <returns>Of type bool - true = thawed, false = frozen</returns>
        public static bool isLayerThaw(string layer)
        {
            return isLayerState(layer, 2);
        }

        /// <summary>
    /// Tells wether or not the given layer is frozen or thawed
    /// </summary>
    /// <param name="layer">Of type string, this is the name of the layer </param>
    /// <returns>Of type bool - true = frozen, false = thawed</returns>
        public static bool isLayerFreeze(string layer)
        {
            return isLayerState(layer, 3);
        }

        /// <summary>
        /// Tells wether or not the given layer from an Xref is frozen or not
        /// </summary>
        /// <param name="layer">Of type string, this is the name of the layer </param>
        /// <returns>Of type bool - true = frozen, false = not frozen</returns>
        public static bool isLayerFreezeXref(string layer)
        {
            return isLayerState(layer, 4);
        }

        /// <summary>
        /// Tells wether or not the given layer is unlocked or locked
        /// </summary>
        /// <param name="layer">Of type string, this is the name of the layer </param>
        /// <returns>Of type bool - true = unlocked, false = locked</returns>
        public static bool isLayerUnlock(string layer)
        {
            return isLayerState(layer, 5);
        }

        /// <summary>
        /// Tells wether or not the given layer is locked or unlocked
        /// </summary>
        /// <param name="layer">Of type string, this is the name of the layer </param>
        /// <returns>Of type bool - true = locked, false = unlocked</returns>
        public static bool isLayerLock(string layer)
        {
            return isLayerState(layer, 6);
        }

        /// <summary>
        /// This function determines the state of the given layer with
        /// case switch 'caseSwitch'; here's the cases
        /// 0 = isLayerOn(), 1 = isLayerOff(), 2 = isLayerThaw();
        /// 3 = isLayerFreeze(), 4 = isLayerFreezeXref();
        /// 5 = isLayerUnlock(), 6 = isLayerLock()
        /// </summary>
        public static bool isLayerState(string layer, int caseSwitch)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable = trans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                // An unknown layer name makes every case return false. For a missing layer,
                // isLayerOn and isLayerOff are therefore both false.
                if (layerTable.Has(layer))
                {
                    LayerTableRecord layertableRec = trans.GetObject
                            (layerTable[layer], OpenMode.ForRead, false)
                            as LayerTableRecord;

                    switch (caseSwitch)
                    {
                        case 0:
                            if (!layertableRec.IsOff)
                                return true;
                            break;
                        case 1:
                            if (layertableRec.IsOff)
                                return true;
                            break;
                        case 2:
                            if (!layertableRec.IsFrozen)
                                return true;
                            break;
                        case 3:
                            if (layertableRec.IsFrozen)
                                return true;
                            break;
                        case 4:
                            // Case 4 is true only for a frozen layer whose name contains "|". A
                            // frozen non-xref layer gives false.
                            if(layertableRec.Name.Contains("|"))
                                if (layertableRec.IsFrozen)
                                    return true;
                            break;
                        case 5:
                            if (!layertableRec.IsLocked)
                                return true;
                            break;
                        case 6:
                            if (layertableRec.IsLocked)
                                return true;
                            break;
                    }
                }
                trans.Commit();
                trans.Dispose();
            }
            return false;
        }


        /// <summary>
        /// Turns the current layer off
        /// </summary>
    public static void turnCurrentLayerOff()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Database db = doc.Database;

        using (Transaction trans = db.TransactionManager.StartTransaction()) {
            LayerTable table = trans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
            LayerTableRecord layer = trans.GetObject(db.Clayer, OpenMode.ForWrite) as
                LayerTableRecord;
            // The current layer itself is turned off here. The layer stays current; only its
            // display is off.
            if (!layer.IsOff)
                layer.IsOff = true;
            trans.Commit();
        }
    }

    /// <summary>
    /// This method is for turning off, freezing or locking the layer a selected entity is on
    /// </summary>
    /// <param name="commandType">"Off", "Freeze" or "Lock"</param>
    public static void selectedLyrOnFrzOrLck(string commandType)
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;
        Database db = doc.Database;
        bool keepGoing = false;
        while (!keepGoing) {
            PromptEntityResult per1 = ed.GetEntity("\nSelect entity on layer to turn " + commandType + ": ");
            if (per1.Status == PromptStatus.OK) {
                // The document is locked because the layer records are opened for write, which
                // needs a lock when this runs from outside a command context, such as a form.
                using (doc.LockDocument())
                using (Transaction trans = db.TransactionManager.StartTransaction())
                { // begin transaction
                    LayerTableRecord selectedLyr = null;
                    LayerTable layerTablePlan = trans.GetObject(db.LayerTableId, 
                                                    OpenMode.ForRead) as LayerTable;
                    // Opened through the top transaction started above, so it is released when
                    // that transaction ends.
                    Entity entity = (Entity)per1.ObjectId.GetObject(OpenMode.ForRead);
                    string lyr1 = entity.Layer;
                    LayerTableRecord layerRec1=(LayerTableRecord)trans.GetObject(layerTablePlan[lyr1], 
                                            OpenMode.ForWrite);
                    // For a block or xref insert, the same pick point is reused non-interactively
                    // to find the nested entity under the cursor. Its layer may differ from the
                    // insert's own layer.
                    if (entity.GetRXClass().DxfName == "INSERT") { // is insert object (block)
                        ObjectId objId = per1.ObjectId;
                        PromptNestedEntityOptions pneo = 
                            new PromptNestedEntityOptions("");
                        pneo.UseNonInteractivePickPoint = true;
                        pneo.NonInteractivePickPoint = per1.PickedPoint;
                        // GetNestedEntity returns the innermost entity at the pick point, so for
                        // nested blocks lyr2 is the layer of the deepest entity hit.
                        PromptNestedEntityResult res = ed.GetNestedEntity(pneo);
                        if (res.Status == PromptStatus.OK) { // getNestedEntity
                            string lyr2 = lyr1;
                            LayerTableRecord layerRec2 = layerRec1;
                            Entity ent2 = (Entity)trans.GetObject(
                                res.ObjectId, OpenMode.ForRead);
                            lyr2 = ent2.Layer;
                            // When the nested entity shares the insert's layer, there is nothing
                            // to choose and no prompt is shown.
                            if (lyr1 == lyr2)
                                selectedLyr = layerRec1;
                            else { // lyr1!=lyr2
                                        layerRec2 = (LayerTableRecord)trans.GetObject(
                                                layerTablePlan[lyr2], OpenMode.ForWrite);
                                        if (commandType == "Off") {
                                            if (!layerRec1.IsOff &&
                                                    !layerRec2.IsOff) {
                                                // The message box lists the nested entity's layer
                                                // (lyr2) as option 1 and the insert's layer (lyr1)
                                                // as option 2. A return of "0" means neither, and
                                                // selectedLyr stays null.
                                                string colMenuResult1 = 
                                                    aCommon.customMessageBox.customMessageBoxMethod(
                                                        selectedLyrOnFrzOrLckMsg(commandType, false, lyr2, lyr1), 
                                                        "Title", lyr2, lyr1);
                                                if (colMenuResult1 == "0")
                                                    selectedLyr = null;
                                                else if (colMenuResult1 == "1")
                                                        selectedLyr = layerRec2;
                                                else if (colMenuResult1 == "2")
                                                        selectedLyr = layerRec1;
                                            }
                                            else {
                                                    // If one of the two layers is already off, the one
                                                    // still on is chosen without asking. If both are
                                                    // off, nothing is chosen.
                                                    if (!layerRec1.IsOff)
                                                        selectedLyr = layerRec1;
                                                    else if (!layerRec2.IsOff)
                                                            selectedLyr = layerRec2;
                                            }
                                        }
                                        else if (commandType == "Freeze") {
                                                // The prompt is only offered when neither layer is
                                                // current, because the current layer cannot be
                                                // frozen.
                                                if (db.Clayer != layerRec1.ObjectId &&
                                                        db.Clayer != layerRec2.ObjectId) {
                                                    if (!layerRec1.IsFrozen &&
                                                            !layerRec2.IsFrozen) {
                                                        string colMenuResult1 = 
                                                            aCommon.customMessageBox.customMessageBoxMethod(
                                                                selectedLyrOnFrzOrLckMsg(commandType, false, lyr2, lyr1), 
                                                                "Title", lyr2, lyr1);
                                                        if (colMenuResult1 == "0")
                                                            selectedLyr = null;
                                                        else if (colMenuResult1 == "1")
                                                                selectedLyr = layerRec2;
                                                        else if (colMenuResult1 == "2")
                                                                selectedLyr = layerRec1;
                                                    }
                                                    else {
                                                            if (!layerRec1.IsFrozen)
                                                                selectedLyr = layerRec1;
                                                            else if (!layerRec2.IsFrozen)
                                                                    selectedLyr = layerRec2;
                                                    }
                                                }
                                                else {
                                                    // One of the two is the current layer, so the other
                                                    // is chosen if it is still thawed. Otherwise nothing
                                                    // is chosen.
                                                    if (db.Clayer == layerRec2.ObjectId &&
                                                        !layerRec1.IsFrozen)
                                                        selectedLyr = layerRec1;
                                                    else if (db.Clayer == layerRec1.ObjectId &&
                                                        !layerRec2.IsFrozen)
                                                            selectedLyr = layerRec2;
                                                }
                                        }
                                        else if(commandType == "Lock"){
                                            if (db.Clayer != layerRec1.ObjectId &&
                                                db.Clayer != layerRec2.ObjectId) {
                                                if (!layerRec1.IsLocked && !layerRec2.IsLocked){
                                                    string colMenuResult1 =
                                                        aCommon.customMessageBox.customMessageBoxMethod(
                                                            selectedLyrOnFrzOrLckMsg(commandType, false, lyr2, lyr1), 
                                                            "Title", lyr2, lyr1);
                                                    if (colMenuResult1 == "0")
                                                        selectedLyr = null;
                                                    else if (colMenuResult1 == "1")
                                                            selectedLyr = layerRec2;
                                                    else if (colMenuResult1 == "2")
                                                            selectedLyr = layerRec1;
                                                }
                                                else{
                                                        if (!layerRec1.IsLocked)
                                                            selectedLyr = layerRec1;
                                                        else if (!layerRec2.IsLocked)
                                                            selectedLyr = layerRec2;
                                                }
                                            }
                                            else{
                                                // As with freezing, the current layer is never
                                                // chosen for locking. The other layer is picked only
                                                // if it is still unlocked.
                                                if ((db.Clayer == layerRec2.ObjectId &&          
                                                            !layerRec1.IsLocked)){
                                                    //try locking the xref/layer itself
                                                    selectedLyr = layerRec1;                        
                                                }
                                                else if((db.Clayer == layerRec1.ObjectId &&
                                                            !layerRec2.IsLocked)){
                                                        //try locking the layer the entity is on
                                                        selectedLyr = layerRec2;                        
                                                }
                                            }
                                        }
                                }
                        }
                    }
                    else
                        selectedLyr = layerRec1;
                    // Reached with null when the user picked "Neither" or when no layer qualified,
                    // so no change is made.
                    if (selectedLyr != null)
                    {
                        if (commandType == "Off") { // turning a layer off
                            if (!selectedLyr.IsOff)
                                selectedLyr.IsOff = true;
                        }
                        else if (commandType == "Freeze") { // freezing a layer being used
                                // This repeats the current-layer check, because a non-block pick
                                // reaches here without the checks made above.
                                if (db.Clayer != selectedLyr.ObjectId) {
                                    if (!selectedLyr.IsFrozen)
                                        selectedLyr.IsFrozen = true;
                                }
                                else
                                    ed.WriteMessage("\nThe layer selected (" + selectedLyr.Name + ") is the Current layer and cannot be frozen.");
                        }
                        else if (commandType == "Lock") { // locking a layer being used
                                if (db.Clayer != selectedLyr.ObjectId) {
                                    if (!selectedLyr.IsLocked)
                                        selectedLyr.IsLocked = true;
                                }
                                else // can't lock the current layer
                                    ed.WriteMessage("\nThe layer selected (" + selectedLyr.Name + ") is the Current layer and cannot be locked.");
                        }
                        // The chosen layer name is echoed after any current-layer message,
                        // including when no change was made.
                        ed.WriteMessage(" " + selectedLyr.Name);
                    }
                    // Commit and dispose happen before the all-layers check, which opens its own
                    // transactions on the updated layer table.
                    trans.Commit();
                    trans.Dispose();
                } // end using(doc.LockDocument()) end using(Transaction trans=db.TransactionManager.StartTransaction())
                // The prompt loop ends when every layer reaches the requested state, or when the
                // pick is cancelled or fails.
                if (((commandType == "Off") && layersAreAllLayersOff()) ||
                    ((commandType == "Freeze") && layersAreAllLayersFrozen()) ||
                    ((commandType == "Lock") && layersAreAllLayersLocked())) {
                    keepGoing = true;
                    // commandType is rewritten only for the closing message wording. The loop
                    // exits right after, so the changed value is never tested again.
                    if (commandType == "Off")
                        commandType = "off";
                    else if (commandType == "Freeze")
                            commandType = "Frozen";
                    else if (commandType == "Lock")
                            commandType = "Locked";
                    ed.WriteMessage("\nAll layers are now " + commandType + ".");
                } // end if commandType==Off, Freeze or Lock and all layers are off, frozen or locked;
            } // end if(per1.Status == PromptStatus.OK)
            else
                keepGoing = true;
        } // end while(!keepGoing)
    } // end selectedLyrOnFrzOrLck() void method


        /// <summary>
        /// With viewportMode false the menu has three options (nested layer, insert layer,
        /// neither). With true it has four, and the nested layer is offered twice, for this
        /// viewport and for all viewports.
        /// </summary>
        public static string selectedLyrOnFrzOrLckMsg(string commandType, bool viewportMode, string lyr1, string lyr2)
        {
            string selectLayerOnMyOnFrzAndOrLckLayerMsg =
                "You have selected an xref or a block.  Which layer would you like ";
            if (commandType == "Off")
                selectLayerOnMyOnFrzAndOrLckLayerMsg += "turned off";
            else if (commandType == "Lock")
                selectLayerOnMyOnFrzAndOrLckLayerMsg += "locked";
            else
                selectLayerOnMyOnFrzAndOrLckLayerMsg += "frozen";
            selectLayerOnMyOnFrzAndOrLckLayerMsg += "?\n\n\t1) ";
            selectLayerOnMyOnFrzAndOrLckLayerMsg +=
                selectedLyrOnFrzOrLckMsgA(lyr1);
            if (viewportMode)
                selectLayerOnMyOnFrzAndOrLckLayerMsg += " (IN THIS VIEWPORT ONLY)";
            selectLayerOnMyOnFrzAndOrLckLayerMsg += "\n\t2) ";
            if (viewportMode)
                selectLayerOnMyOnFrzAndOrLckLayerMsg += 
                    selectedLyrOnFrzOrLckMsgA(lyr1);
            else
                selectLayerOnMyOnFrzAndOrLckLayerMsg +=
                    selectedLyrOnFrzOrLckMsgB(lyr2);
            if (viewportMode)
                selectLayerOnMyOnFrzAndOrLckLayerMsg +=
                    " (IN ALL VIEWPORTS AND LAYOUTS)";
            selectLayerOnMyOnFrzAndOrLckLayerMsg += "\n\t3) ";
            if (viewportMode)
                selectLayerOnMyOnFrzAndOrLckLayerMsg +=
                    selectedLyrOnFrzOrLckMsgB(lyr2);
            else
                selectLayerOnMyOnFrzAndOrLckLayerMsg += selectedLyrOnFrzOrLckMsgC();
            if (viewportMode)
                selectLayerOnMyOnFrzAndOrLckLayerMsg += 
                    "\n\t4) ";
            if (viewportMode)
                selectLayerOnMyOnFrzAndOrLckLayerMsg +=
                    selectedLyrOnFrzOrLckMsgC();
            return selectLayerOnMyOnFrzAndOrLckLayerMsg;
        }

        public static string selectedLyrOnFrzOrLckMsgA(string lyrName)
        {
            return lyrName + " = the layer that the entity in the xref/block is on.";
        }
        public static string selectedLyrOnFrzOrLckMsgB(string lyrName)
        {
            return lyrName + " = the layer the xref/block is inserted on.";
        }
        public static string selectedLyrOnFrzOrLckMsgC()
        {
            return "Neither.";
        }
    /// <summary>
    /// This methods determines if all layers are all off
    /// or not
    /// </summary>
    public static bool layersAreAllLayersOff()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;
        Database db = doc.Database;
        // Starts as true, so an empty layer table would count as all off. The frozen and locked
        // checks below follow the same rule.
        bool retVal = true;
        using (Transaction trans = db.TransactionManager.StartTransaction())
        {
            LayerTable layerTable = 
                trans.GetObject(db.LayerTableId, OpenMode.ForRead) as
                LayerTable;
            foreach (ObjectId layerID in layerTable)
            {
                LayerTableRecord layerRec = trans.GetObject(layerID, OpenMode.ForRead) as LayerTableRecord;
                // The check keeps scanning after a layer that is on, but the result is already
                // fixed as false.
                if (!layerRec.IsOff)
                    retVal = false;
            }
            trans.Commit();
            trans.Dispose();
        }
        return retVal;
    }

    /// <summary>
    /// This method determines if all the layers in the current drawing
    /// are frozen or not.
    /// </summary>
    public static bool layersAreAllLayersFrozen()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;
        Database db = doc.Database;
        bool retVal = true;
        using (Transaction trans = db.TransactionManager.StartTransaction())
        {
            LayerTable layerTable =
                trans.GetObject(db.LayerTableId, OpenMode.ForRead) as
                LayerTable;
            foreach (ObjectId layerID in layerTable)
            {
                LayerTableRecord layerRec = trans.GetObject(layerID, OpenMode.ForRead) as LayerTableRecord;
                if (!layerRec.IsFrozen)
                    retVal = false;
            }
            trans.Commit();
            trans.Dispose();
        }
        return retVal;
    }

    /// <summary>
    /// This methods determines if all layers are all locked.
    /// </summary>
    public static bool layersAreAllLayersLocked()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;
        Database db = doc.Database;
        bool retVal = true;
        using (Transaction trans = db.TransactionManager.StartTransaction())
        {
            LayerTable layerTable =
                trans.GetObject(db.LayerTableId, OpenMode.ForRead) as
                LayerTable;
            foreach (ObjectId layerID in layerTable)
            {
                LayerTableRecord layerRec =
                    trans.GetObject(layerID, OpenMode.ForRead) as LayerTableRecord;
                if (!layerRec.IsLocked)
                    retVal = false;
            }
            trans.Commit();
            trans.Dispose();
        }
        return retVal;
    }
/// <summary>
    /// This method determines what the current layer is
    /// </summary>
    /// <returns>Returns a string that is the name of the current layer.</returns>
    public static string currentLayer()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;

        Database db = doc.Database;
        ObjectId id;
        LayerTable table;
        LayerTableRecord recordName;
        using (Transaction trans = db.TransactionManager.StartTransaction())
        {
            // Clayer always names an existing layer, so this lookup has no missing-name case.
            id = db.Clayer;
            table = trans.GetObject(db.LayerTableId,
                OpenMode.ForRead) as LayerTable;
            recordName = (LayerTableRecord)trans.GetObject(
                id, OpenMode.ForRead);
            trans.Commit();
            trans.Dispose();
        }
        return recordName.Name;
    }

        /// <summary>
        /// This methods sets the current layer as described in the method name.
        /// </summary>
        /// <param name="layer">The name of the layer you're setting as the current layer.</param>
        public static void setLayerCurrent(string layer)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            using (Transaction trans = db.TransactionManager.StartTransaction()) {
                LayerTable layertable = trans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                // A missing name leaves the current layer unchanged, and nothing is reported.
                if (layertable.Has(layer))
                {
                    try
                    {
                        // The commit happens only if the assignment succeeds. A failure is written
                        // to the command line, and the transaction is disposed uncommitted.
                        db.Clayer = layertable[layer];
                        trans.Commit();
                    }
                    catch (Exception ex) {
                        ed.WriteMessage(ex.Message);
                    }
                }
            }
        }

    /// <summary>
    /// This method is used while creating or modifying Layer States
    /// from a csv file
    /// </summary>
    public static void setLayerPropertiesForState(string layerName, string layerColor, string layerLinetype, Database db)
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;
        // A null database falls back to the active document's database.
        if (db == null)
            db = doc.Database;

        using (Transaction trans = db.TransactionManager.StartTransaction()) {
            LayerTable layers =
                trans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
            foreach (ObjectId layerID in layers)
            {
                try
                {
                    LayerTableRecord layertableRec =
                        (LayerTableRecord)trans.GetObject(layerID, OpenMode.ForRead);
                    // Layer names are matched exactly, comparing the stored name with layerName.
                    if (layertableRec.Name == layerName)
                    {
                        if (Convert.ToString(layertableRec.Color.ColorIndex) == layerColor)
                        { // don't need to change the color
                            // record is already this color
                        }
                    }
                }
                catch (Exception ex)
                {
                    ed.WriteMessage(ex.Message);
                }
            }
            trans.Commit();
        }
    }
    public static bool isXrefLayers(string[] layerNames)
    {
        // True as soon as any name contains "|", which marks a layer that comes from an xref.
        foreach (string lyr in layerNames)
        {
            if (lyr.Contains("|"))
                return true;
        }
        return false;
    }

    public static void listEntsOnLyr(string layerSelected, string listType, bool highlight)
    {
        #region setup
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;
        Database db = doc.Database;
        #endregion

        // A null layer string does nothing and prints nothing.
        if (layerSelected != null) {
            string[] layersSelectedArray = commaStrToArray(layerSelected);
            // list of types of entities
            string[] everyEntType = new string[1];
            // corresponding number of each type of entity above
            int[] entCounts = new int[1];
            int entTypeIndex = 0;
            foreach (string layr in layersSelectedArray) {
                if (layr != null) {
                    #region selectLayer
                    // Define a typed array of values we want to check
                    TypedValue[] layerArray = new TypedValue[] { new TypedValue(8, layerNameFilter(layr)) };
                    // Use that typed array when creating the selection filter
                    SelectionFilter layerFilter = new SelectionFilter(layerArray);

                    PromptSelectionResult psr = 
                        ed.SelectAll(layerFilter);
                    // A layer with no entities gives a non-OK status and contributes nothing to
                    // the list or the summary.
                    if (psr.Status == PromptStatus.OK) {
                        #region actions
                        ObjectId[] objIdArray = psr.Value.GetObjectIds();
                        ObjectIdCollection lyrEntities = new ObjectIdCollection();
                        using (Transaction trans = db.TransactionManager.StartTransaction()) {
                            try
                            {
                                foreach (ObjectId objId in objIdArray)
                                {
                                    lyrEntities.Add(objId);
                                    Entity ent = (Entity)trans.GetObject(objId, OpenMode.ForRead);
                                    string entType = ent.GetRXClass().DxfName;
                                    // listType carries the name of the radio button chosen on the
                                    // form. "rdBtnBoth" triggers both the full listing and the
                                    // per-type summary.
                                    if (listType == "rdBtnList" || listType == "rdBtnBoth") {
                                        // List() writes the entity's properties to the command
                                        // line.
                                        ent.List();
                                    }
                                    // show total number of each type of entity
                                    if (listType == "rdBtnSummary" || listType == "rdBtnBoth") {
                                        // find index of entType in everyEntType
                                        int index1 = 
                                            findStringInStringArray(everyEntType, entType);
                                        // if entity type wasn't found before
                                        if (index1 == -1) {
                                            // Both arrays start with one empty slot and grow
                                            // together only when full. This keeps everyEntType[i]
                                            // and entCounts[i] describing the same entity type.
                                            if (everyEntType.Length == 
                                                entTypeIndex) {
                                                everyEntType = (string[])Common.Methods.ResizeArray(everyEntType, 
                                                    (everyEntType.Length + 1));
                                                entCounts = (int[])Common.Methods.ResizeArray(entCounts, 
                                                    (entCounts.Length + 1));
                                            }
                                            // A newly seen type starts with a count of 1, because
                                            // the current entity is its first occurrence.
                                            everyEntType[entTypeIndex] = entType;
                                            entCounts[entTypeIndex] = 1;
                                            entTypeIndex++;
                                        }
                                        else { // found the string
                                                entCounts[index1]++;
                                        }
                                    }	// end if "show total number of each type of entity"
                                    // Highlight only changes the on-screen display and does not
                                    // modify the entity.
                                    if (highlight)
                                        ent.Highlight();
                                } // end foreach
                                trans.Commit();
                            }
                            catch (Exception ex) { ed.WriteMessage(ex.Message); }
                            // Errors are reported per layer, and the remaining layers are still
                            // processed.
                            trans.Dispose();
                        } // end using(Transaction trans=db.TransactionManager.StartTransaction()){
                        #endregion // end actions (if ed.selectall found entities)
                    } // end if(psr.Status == PromptStatus.OK)
                    #endregion // end select layers
                }
            }	// end foreach selected "str" in function data "layersSelected"
            if (listType == "rdBtnSummary" || listType == "rdBtnBoth") {
                entTypeIndex = 0;
                // entTypeIndex is advanced even for null slots, so names and counts stay aligned
                // by position.
                foreach (string arrayentb in everyEntType) {
                    if (arrayentb != null)
                        ed.WriteMessage("\n" + arrayentb + ": " + 
                            entCounts[entTypeIndex]);
                    entTypeIndex++;
                }
            }	// end if "show total number of each type of entity
        } // end if layerSelected!=null
    }

    /// <summary>
    /// This function takes a comma-separated string as a parameter and returns a string array.
    /// </summary>
    /// <param name="layersString">This function takes a comma-separated string as a parameter
    /// and returns a string array.
    /// </param>
    /// <returns>a string array</returns>
    public static string[] commaStrToArray(string layersString)
    {
        // With no comma in the input, the whole string is returned as the single element. A null
        // input returns a one-element array holding null.
        string[] retString = new string[1];
        int i = 0;
        if (layersString != null) {
            if (layersString.Contains(",")) {
                string para = layersString;
                do {
                    if (i > 0)
                        retString = (string[])Common.Methods.ResizeArray(retString, retString.Length + 1);
                    retString[i] = para.Substring(0, para.IndexOf(","));
                    para = para.Substring(para.IndexOf(",") + 1);
                    i++;
                } while (para.Contains(","));
            }
            else
                retString[i] = layersString;
        }
        return retString;
    }

    public static int howManyEntsOnLyr(string layerSelected)
    {
        // Counts entities on the layer across the whole drawing database. Returns 0 when the
        // selection finds nothing or fails.
        TypedValue[] layerArray = new TypedValue[] { new TypedValue(8, layerNameFilter(layerSelected)) };
        SelectionFilter layerFilter = new SelectionFilter(layerArray);
        PromptSelectionResult psr1 =
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.SelectAll(layerFilter);
        if (psr1.Status == PromptStatus.OK)
            return psr1.Value.GetObjectIds().Length;
        return 0;
    }

    /// <summary>
    /// The layer name as a selection filter value that matches that layer alone: the characters
    /// that are wildcards in a filter are escaped with a back quote.
    /// </summary>
    public static string layerNameFilter(string layerName)
    {
        return System.Text.RegularExpressions.Regex.Replace(layerName, @"[#@.*?~\[\]\-,`]", "`$0");
    }

    /// <summary>
    /// Returns the index of the first exact match, or -1 when the string is absent. A null slot
    /// matches only a null search string.
    /// </summary>
    public static int findStringInStringArray(string[] strArray, string strToFind)
    {
        int index = 0;
        foreach (string str in strArray)
        {
            if (strToFind == str)
                return index;
            index++;
        }
        return -1;
    }

    /// <summary>
    /// This lister natually takes a parameter of string 'layer'. After this
    /// string is set to the layer given, this method will list all the
    /// block that have an entity with the layer given.
    /// In the case of adding layers to an xref layer, this is helpful
    /// when the xref is locked and you don't want to leave this drawing
    /// into the xref to add the layer.
    /// </summary>
    /// <param name="layer">
    /// A string, the name of a user-created or permanent 
    /// (0, Defpoints, Hiddenlayerattachments, Reflectedportayer) layer.
    /// </param>
    public static string[] listBlocksWithThisLayer(string layer)
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;
        Database db = doc.Database;
        BlockTable bt;
        string[] blocks = new string[1];
        using (Transaction trans =
            db.TransactionManager.StartTransaction())
        {
            bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) 
                as BlockTable;
            int i = 0;
            // Every block table record is scanned, including model and paper space, so layout
            // names appear alongside block definitions.
            foreach (ObjectId objId in bt)
            {
                BlockTableRecord btr =
                    trans.GetObject(objId,
                    OpenMode.ForRead) as BlockTableRecord;
                foreach (ObjectId id in btr)
                {
                    Entity ent = (Entity)trans.GetObject(id,
                      OpenMode.ForRead);
                    // Layer names are compared with an exact, case-sensitive string match.
                    if (ent.Layer == layer)
                    {
                        // Slot 0 is filled by the first match without resizing. Each later match
                        // grows the array by one, so 3 matching blocks give sizes 1, 1, 2, 3.
                        if (i > 0)
                            blocks = (string[])Common.Methods.ResizeArray(blocks, i + 1);
                        blocks[i] = btr.Name;
                        i++;
                        // Stop scanning this block once one entity on the layer is found, so each
                        // block name appears at most once.
                        break;
                    }
                }
            }
            trans.Commit();
            trans.Dispose();
        }
            // A single-element array needs no sort, and it may hold null when nothing matched.
            if (blocks.Length > 1)
            Array.Sort(blocks);
        return blocks;
    }

    /// <summary>
    /// This function takes two layer names as parameters. It cycles through
    /// each entity of each block; all entities that are on 'layerToBeMerged'
    /// are changed to 'layerToMergeTo'. Afterwards 'layerToBeMerged' (now with no
    /// items) can be purged.
    /// </summary>
    /// <param name="layerToBeMerged">
    /// Of type string: it's a layer name that you're trying to get rid of;
    /// all of it's instances will be replaced with 'layerToMergeTo'.
    /// </param>
    /// <param name="layerToMergeTo">The layer the entities are moved to.</param>
    public static void changeBlocksEntityLayerTo(string layerToBeMerged, string layerToMergeTo)
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;
        Database db = doc.Database;
        BlockTable bt;
        string[] blocks = new string[1];
        using (Transaction trans = db.TransactionManager.StartTransaction())
        {
            // The block table and every record are opened for write, because entities inside them
            // are retargeted in place.
            bt = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) 
                as BlockTable;
            foreach (ObjectId objId in bt)
            {
                BlockTableRecord btr = trans.GetObject(objId, OpenMode.ForWrite) as BlockTableRecord;
                foreach (ObjectId id in btr)
                {
                    Entity ent = (Entity)trans.GetObject(id,
                      OpenMode.ForWrite, false, true);
                    // Only an exact, case-sensitive name match is moved. The target layer name
                    // must already exist in the drawing for the assignment to succeed.
                    if (ent.Layer == layerToBeMerged)
                    {
                        ent.Layer = layerToMergeTo;
                    }
                }
            }
            trans.Commit();
            trans.Dispose();
        }
        Array.Sort(blocks);
    }

    /// <summary>
    /// Unlocks, thaws and turns on all layers, then saves the entities
    /// of each layer as a separate drawing file named after the layer.
    /// Becomes a wblock.
    /// </summary>
    public static void blockAllLayers()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;
        Database db = doc.Database;

        // The order matters. Layers are unlocked, thawed and turned on before any selection, so
        // that every layer's entities can be found by SelectAll and opened for write below.
        // Thawing and turning on also make all entities visible and regen the drawing.
        layersAllDoIt(5, false, false); // unlock all layers
        layersAllDoIt(2, true, true); // thaw all layers
        layersAllDoIt(0, true, true); // turn on all layers

        string[] layers = allLayerNames(true, db);
        // A sorted list with only one name is skipped. Nothing is exported unless the drawing has
        // at least two layers.
        if (layers.Length > 1) {
            foreach (string layerStr in layers) {
                // A failure on one layer is reported and the loop moves on to the next layer.
                try {
                    // Define a typed array of values we want to check
                    TypedValue[] layerArray = new TypedValue[] { new TypedValue(8, layerNameFilter(layerStr)) };
                    // Use that typed array when creating the selection filter
                    SelectionFilter layerFilter = new SelectionFilter(layerArray);

                    PromptSelectionResult psr = ed.SelectAll(layerFilter);
                    // Layers without entities give a non-OK status, and no file is written for
                    // them.
                    if (psr.Status == PromptStatus.OK)
                    {
                        ObjectId[] objIdArray = psr.Value.GetObjectIds();
                        ObjectIdCollection lyrEntities = new ObjectIdCollection();
                        // This first transaction only reads the entities, so it is committed and
                        // disposed before the cloning begins.
                        using (Transaction trans1 = 
                            db.TransactionManager.StartTransaction()) {
                            try {
                                 // The entities are opened for write only to confirm each one can
                                 // be opened. The ids gathered in lyrEntities are what get cloned.
                                 foreach (ObjectId objId in objIdArray) {
                                    lyrEntities.Add(objId);
                                    Entity ent = (Entity)trans1.GetObject(objId, 
                                                OpenMode.ForWrite);
                                } // end foreach
                                trans1.Commit();
                            }
                            catch (Exception ex) { ed.WriteMessage(ex.Message); }
                            finally {
                                trans1.Dispose();
                            }
                        }
                        // begin wblocking entities to file
                        using (Transaction trans2 = 
                            HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction()) {
                        //Method of blocking to new file
                        string fileName = 
                        "C:\\Users\\lorderio\\Documents\\My Dwgs\\" + layerStr + ".dwg";
                        // A new default database with no document attached. It is filled, saved
                        // and disposed within this iteration, so each layer gets its own file.
                        Database blockDb = new Database(true, true);
                        using (Transaction tr = blockDb.TransactionManager.StartTransaction())
                        {
                            // A database created with default contents already has a model space
                            // record, which is opened for write to receive the clones.
                            BlockTable bt = (BlockTable)tr.GetObject(blockDb.BlockTableId, OpenMode.ForRead);
                            BlockTableRecord ms = (BlockTableRecord)tr.GetObject(
                                bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                            // The id mapping records how each source id maps to its clone. It is
                            // not used after the clone.
                            IdMapping im = new IdMapping();
                            // The entities collected for this layer are cloned into the new
                            // drawing's model space. DuplicateRecordCloning.Replace lets a
                            // same-named record already in the new database be replaced by the
                            // source one.
                            blockDb.WblockCloneObjects(lyrEntities, 
                                ms.ObjectId, im, DuplicateRecordCloning.Replace, false);
                            tr.Commit();
                            // The file is written in the AC1015 (AutoCAD 2000) DWG format. It is
                            // named after the layer, so an existing file with that layer name is
                            // overwritten.
                            blockDb.SaveAs(fileName, DwgVersion.AC1015);
                            blockDb.Dispose();
                        } // end nested using
                            } // end using transaction 2
                    } // end if(psr.Status == PromptStatus.OK)
                } // end try
                catch (Exception ex)
                {
                    ed.WriteMessage(ex.Message);
                } // end catch
            } // end foreach
        }
    }

    // This method calls all of the above methods and more so that a given LayerTableRecord
    // BlockTable arrays is comprised of the names of said layers and a multiplier of how
    // many entities and blocks are on or in it.
    /// <summary>
    /// This method returns an EXACT replica of 'layerNames' paramater,
    /// but adds a multiplier to the end of the string
    /// for how many entities are on the current layer
    /// as well as how many blocks have that layer in them.
    /// </summary>
    /// <param name="layerNames">
    /// An array of strings that are the names of the layers.
    /// </param>
    /// <returns>
    /// An array of strings that are the names of the layers PLUS
    /// how many entities are on the current layer
    /// as well as how many blocks have that layer in them.
    /// </returns>
    public static string[] namesPlusCounts(string[] layerNames, bool includeXrefLayers)
    {
        Autodesk.AutoCAD.Runtime.ProgressMeter pm = new Autodesk.AutoCAD.Runtime.ProgressMeter();
        // The result array starts at the input length, and resultIndex counts the slots actually
        // filled.
        string[] result = new string[layerNames.Length];
        int resultIndex = 0;
        // !!Progress Bar!!
        if (layerNames.Length > 10)
        {
            pm.Start("Reading Layers");
            pm.SetLimit(layerNames.Length);
        }
        // Names are processed in the given order, so the output keeps the input order minus any
        // skipped xref layers.
        foreach (string bl in layerNames)
        {
            if (bl == "MHIDUCT")
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("MHIDUCT");
            // Xref layer names contain "|". They are counted only when includeXrefLayers is true,
            // and otherwise leave no entry in the result.
            if (bl.Contains("|")==false ||  
                (bl.Contains("|")==true && includeXrefLayers==true))
            {
                string[] lyrBlocks = Methods.listBlocksWithThisLayer(bl);
                int ents = Methods.howManyEntsOnLyr(bl);
                int blocks;
                // listBlocksWithThisLayer returns a one-element array holding null when no block
                // uses the layer, so a null first slot means zero blocks.
                if (lyrBlocks[0] == null)
                    blocks = 0;
                else
                    blocks = lyrBlocks.Length;
                // Each output line keeps the layer name first, then the counts, for example "WALLS
                // (Entities: 12, Blocks: 2)".
                result[resultIndex] = bl + "  (Entities: " + ents
                    + ", Blocks: " + blocks + ")";
                    // resultIndex advances only for layers that were counted.
                    resultIndex++;
            }
            // !! Progress Bar !!
            if (layerNames.Length > 10)
            {
                // The short sleep and DoEvents let the progress meter and the form repaint while
                // this long loop runs on the UI thread.
                System.Threading.Thread.Sleep(5);
                pm.MeterProgress();
                System.Windows.Forms.Application.DoEvents();
            }
            // !! Progress Bar !!
        }
        if(layerNames.Length>10)
            pm.Stop();

        // The result was sized for every input name. When xref layers were skipped, the unused
        // tail is trimmed. For example, 5 names with 2 xref layers gives a result of length 3.
        if (result.Length > resultIndex)
        {
            string[] temp = new string[resultIndex];
            int tempIndex = 0;
            foreach (string str in result)
            {
                // Copies the first resultIndex entries in order. The remaining slots would only be
                // null.
                if (tempIndex < resultIndex)
                    temp[tempIndex] = result[tempIndex];
                tempIndex++;
            }
            result = temp;
        }

        return result;
    }
    }

}
