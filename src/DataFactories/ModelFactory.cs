using System;

namespace SolviTec.DataFactories
{
    public class ModelFactory
    {
        public static SELVAROEntities getSELVAROModel()
        {
            SELVAROEntities temsw = null;
            try
            {
                temsw = new SELVAROEntities(Preferences.connectionString);
                temsw.Database.CommandTimeout = 1000;
            }
            catch (Exception ex)
            {
                throw new Exception("Nije moguće otvoriti vezu sa bazom podataka na serveru.", ex);
            }

            return temsw;
        }
    }
}
