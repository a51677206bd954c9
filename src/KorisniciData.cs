/*
 * Keeps one database context from ModelFactory and an observable list of users that a view can
 * bind to. LoadKorisnici refills the list from a fresh context, ordered by login. DodajKorisnika
 * only stages a new user, and SaveData commits everything pending. ObrisiKorisnika refuses users
 * who have access log entries. Otherwise it removes their lock rows and the user, then saves at
 * once. Dispose releases the context and sets the field to null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolviTec.DataFactories;
using System;
using System.Data.Entity;

namespace SolviTec
{

    public class KorisniciData : IDisposable
    {
        /// <summary>
        /// The context that every method here uses; LoadKorisnici replaces it and Dispose sets it
        /// to null.
        /// </summary>
        private SELVAROEntities entity;
        public ObservableCollection<Korisnici> Lista { get; set; }

        private bool disposedValue = false;
        public KorisniciData()
        {
            entity = ModelFactory.getSELVAROModel();
            Lista = new ObservableCollection<Korisnici>();
        }

        public void LoadKorisnici()
        {
            Lista.Clear();
            // Each load disposes and replaces the context, so previously loaded users stop being
            // tracked and later saves only cover entities from this context.
            entity?.Dispose();
            entity = ModelFactory.getSELVAROModel();
            // ToList runs the query before Lista is touched, so the list gets every user sorted by
            // login in one pass.
            var res = entity.Korisnici.OrderBy(i => i.login).ToList();
            if (res.Any())
            {
                res.ForEach(el => Lista.Add(el));
            }
        }
        public Korisnici GetKorisnikByUID(int uID)
        {
            return entity.Korisnici.FirstOrDefault(i => i.uID == uID);
        }
        public List<KorisniciPrivilegije> LoadDostupnePrivilegije()
        {
            return entity.KorisniciPrivilegije.ToList();
        }
        /// <summary>
        /// Nothing is written until SaveData runs, and a staged user is lost if LoadKorisnici swaps
        /// in a new context first.
        /// </summary>
        public void DodajKorisnika(Korisnici korisnik)
        {
            entity.Korisnici.Add(korisnik);
        }
        public void SaveData()
        {
            entity?.SaveChanges();
        }
        /// <summary>
        /// The disposedValue flag turns repeated calls into no-ops, so the context is disposed at
        /// most once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    entity?.Dispose();
                    entity = null;
                }

                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Lock rows held by the user are deleted before the user row. SaveChanges here also
        /// commits any other changes pending in the same context.
        /// </summary>
        public void ObrisiKorisnika(Korisnici kor)
        {
            // Find resolves the key in this context, so a user object obtained elsewhere is
            // swapped for the tracked instance before removal.
            kor = entity.Korisnici.Find(kor.uID);
            // A user already removed by another session leaves nothing to delete.
            if (kor == null)
            {
                return;
            }
            if (kor.DnevnikPristupaSistemu.Any())
            {
                throw new Exception("Nije dozvoljeno ukloniti korisnika " + kor.login + ", zbog toga što su za njega već zabeležene aktivnosti.");
            }
            else
            {
                if (kor.PorudzbineLocks.Any())
                {
                    // The loop walks a copied list, so the removals cannot change the collection
                    // it is iterating.
                    foreach (var item in kor.PorudzbineLocks.ToList())
                    {
                        entity.PorudzbineLocks.Remove(item);
                    }
                }
                if (kor.PrijemiLocks.Any())
                {
                    foreach (var item in kor.PrijemiLocks.ToList())
                    {
                        entity.PrijemiLocks.Remove(item);
                    }
                }
                entity.Korisnici.Remove(kor);
                entity.SaveChanges();
            }
        }
    }
}
