/*
 * Wraps a database object and reads an integer product id from its extended data under one
 * registered application name.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System;


namespace TorvaNex.TorvaNex_Object
{
    public class AcObject
    {
        private readonly DBObject _dbObject;

        public AcObject(DBObject dbObject)
        {
            _dbObject = dbObject;
        }

        public int ProductId
        {
            get
            {
                var value = GetObjectXDataValue("ProdId$e");
                // The pattern match also fails on null, so missing XData or a non-integer value
                // yields 0.
                if (value is int productId)
                {
                    return productId;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the object as an Entity, or null for any other kind of database object.
        /// </summary>
        private Entity GetEntityFromDBObject(DBObject dbObject)
        {
            // 如果 DBObject 是 Entity 类型，直接返回
            if (dbObject is Entity entity)
            {
                return entity;
            }

            // 其他情况不处理
            return null;
        }


        private object GetObjectXDataValue(string appName)
        {
            // 获取 XData
            using ResultBuffer xData = _dbObject.GetXDataForApplication(appName);
            if (xData == null)
            {
                return null;
            }

            // 遍历 XData
            TypedValue[] values = xData.AsArray();
            // Stops one entry short of the end because each match reads the following entry, so a
            // name in the last position is never matched.
            for (int i = 0; i < values.Length - 1; i++)
            {
                // 检测 AppID 和值
                if (values[i].TypeCode == (int)DxfCode.ExtendedDataRegAppName && values[i].Value.ToString() == appName)
                {
                    // 1071 is the DXF code for a 32-bit integer in extended data, which is why
                    // ProductId can match the value as int.
                    if (values[i + 1].TypeCode == 1071) // 整数类型 DXF Code
                    {
                        return values[i + 1].Value;
                    }
                }
            }

            return null;
        }
    }
}
