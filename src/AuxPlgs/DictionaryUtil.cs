using Autodesk.AutoCAD.DatabaseServices;

namespace TorvaNex.AuxPlgs
{
    public static class DictionaryUtil
    {
        /// <summary>
        /// Writes an Xrecord holding the text value under key in the active drawing's named
        /// objects dictionary, replacing one already there.
        /// </summary>
        public static void SetRecX(string key, string value)
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBDictionary nod = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
                Xrecord xrec = new Xrecord
                {
                    Data = new ResultBuffer(new TypedValue((int)DxfCode.Text, value))
                };
                nod.SetAt(key, xrec);
                tr.AddNewlyCreatedDBObject(xrec, true);
                tr.Commit();
            }
        }
    }
}
