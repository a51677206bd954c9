/*
 * Creates a SELVAROEntities context from Preferences.connectionString with a 1000-second command
 * timeout, wrapping construction failures; the caller disposes it.
 */
using System;

namespace SolviTec.DataFactories
{
    public class ModelFactory
    {
        public static SELVAROEntities getSELVAROModel()
        {
            SELVAROEntities model = null;
            try
            {
                model = new SELVAROEntities(Preferences.connectionString);
                model.Database.CommandTimeout = 1000;
            }
            catch (Exception ex)
            {
                throw new Exception("Nije moguće otvoriti vezu sa bazom podataka na serveru.", ex);
            }

            return model;
        }
    }
}
