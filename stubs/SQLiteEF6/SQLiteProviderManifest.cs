// Stand-in for SQL Server's EF6 provider: maps ClassHub's property types to SQLite store types.
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;

namespace SQLiteEF6
{
    public class SQLiteProviderManifest : DbXmlEnabledProviderManifest
    {
        public SQLiteProviderManifest()
            : base(XmlReader.Create(typeof(SQLiteProviderManifest).Assembly.GetManifestResourceStream("SQLiteEF6.ProviderManifest.xml")))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            PrimitiveType edmType = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            if (edmType.PrimitiveTypeKind == PrimitiveTypeKind.String)
            {
                return TypeUsage.CreateStringTypeUsage(edmType, true, false);
            }
            return TypeUsage.CreateDefaultTypeUsage(edmType);
        }

        /// <summary>
        /// Only Int32, DateTime and String get a store type, with facets like MaxLength ignored;
        /// other kinds throw, whereas the SQL Server provider also maps Boolean and Int64.
        /// </summary>
        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            switch (((PrimitiveType)edmType.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int32:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["int"]);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["datetime"]);
                case PrimitiveTypeKind.String:
                    return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["nvarchar"], true, false);
            }
            throw new NotSupportedException("SQLite stand-in: no store type for " + edmType.EdmType.Name);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new NotSupportedException("SQLite stand-in: " + informationType);
        }
    }
}
