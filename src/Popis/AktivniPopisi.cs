/*
 * Keeps a list of inventory counts (Popisi) for data binding and edits them through one Entity
 * Framework context (SELVAROEntities) that lives as long as the object. Add, edit and delete
 * validate their input, save, and then rebuild the list through osveziListuPopisa. The sync
 * methods take the IDs of changed counts or lines and update the list, or the lines of the current
 * count, in place. They fall back to a full reload when the list holds more entries than the given
 * linecount. Line and station methods work only after trenutniPopis is set, and they refill
 * BindingLists stored on that aggregate. Dispose releases the context and the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SolviTec.DataFactories;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data.SqlClient;
using BasicUtils;

namespace SolviTec.Popis
{
   public partial class AktivniPopisi : IDisposable, INotifyPropertyChanged
    {
      /// <summary>
      /// Created in the constructor and only mutated after that. Dispose clears it and sets it to
      /// null, so ListaPopisa returns null from then on.
      /// </summary>
      private BindingList<PopisiAgregat> listaPopisa;

      #region Interface implementation
      public event PropertyChangedEventHandler PropertyChanged;
      /// <summary>
      /// Get-only, so callers always hold the same BindingList instance, and bound controls see
      /// every Add and Remove the sync methods make.
      /// </summary>
      public BindingList<PopisiAgregat> ListaPopisa
      {
         get
         {
            return listaPopisa;
         }
        
      }

      #endregion

      /// <summary>
      /// One context shared by every method except dodajNoviPopis. It keeps tracking the entities
      /// it has loaded between calls, which is why several methods call Reload before they read or
      /// change an entity.
      /// </summary>
      private SELVAROEntities model = null;
      /// <summary>
      /// The count the line and station methods work on. While it is null, ReloadStanice,
      /// getStanice, getLinijePopisa, actDeactStanicu and postaviNepoznateAdrese do nothing or
      /// return null.
      /// </summary>
      private PopisiAgregat _currentPopis = null;
      /// <summary>
      /// Set on the first Dispose call so that a second call does nothing.
      /// </summary>
      bool disposing = false;
      public AktivniPopisi()
      {
         listaPopisa = new BindingList<PopisiAgregat>();
         // The context is created once here and stays open until Dispose or cleanupData replaces
         // it.
         model = DataFactories.ModelFactory.getSELVAROModel();
      }

      /// <summary>
      /// Public refresh of the whole list. Add, edit and delete call it only after a successful
      /// SaveChanges.
      /// </summary>
      public void osveziListuPopisa()
      {
         pribaviListuPopisa();
      }

      /// <summary>
      /// The setter only stores the reference. It loads neither linije nor stanice, so callers
      /// follow it with getLinijePopisa or getStanice.
      /// </summary>
      public PopisiAgregat trenutniPopis
      {
         get
         {
            return _currentPopis;
         }
         set
         {
            _currentPopis = value;
         }
      }

      /// <summary>
      /// Builds one aggregate with a single projected query: the count row plus the number of its
      /// lines and the min/max of their version and zstID. Returns null when no count has this ID.
      /// </summary>
      private PopisiAgregat pribaviPopis(int popID)
      {
         PopisiAgregat retVal = null;
         IQueryable<PopisiAgregat> query;

         try
         {
            // The shared context stays, so entities loaded earlier, including trenutniPopis.popis,
            // stay usable. syncPopise has just reloaded the count before this query.
            query = model.Popisi.
               Where(pr => pr.popID == popID).
               Select(pr => new PopisiAgregat
               {
                  popis = pr,
                  brojLinijaPopisa = pr.PopisiLinijeZadaci.Count,
                  maxZversion = pr.PopisiLinijeZadaci.Max(i => i.version),
                  minZversion = pr.PopisiLinijeZadaci.Min(i => i.version),
                  maxZstatus = pr.PopisiLinijeZadaci.Max(i => i.zstID),
                  minZstatus = pr.PopisiLinijeZadaci.Min(i => i.zstID)
               });

            // Any sends its own existence query to the database before FirstOrDefault materialises
            // the aggregate.
            if (query.Any())
            {
               retVal = query.FirstOrDefault();
            }
         }
         catch (Exception exc)
         {
            // Any database or translation failure is wrapped in this message, and the original is
            // kept as InnerException.
            throw new Exception("Došlo je do greške prilikom pribavljanja dokumenata.", exc);
         }

         return retVal;
      }

      /// <summary>
      /// Inserts through its own short-lived context. The new row therefore enters the shared model
      /// only when the list reload queries it.
      /// </summary>
      public void dodajNoviPopis(string naziv, string lokacija)
      {
         try
         {
            // Whitespace-only input fails like null, because "   ".Trim() equals "".
            if (naziv == null || naziv.Trim() == "") throw new ArgumentException("Obavezno je navesti naziv dokumenata.");
            if (lokacija == null || lokacija.Trim() == "") throw new ArgumentException("Obavezno je uneti lokaciju.");

            using (SELVAROEntities _model = DataFactories.ModelFactory.getSELVAROModel())
            {
               // New counts start at status Nov, stored as a byte, with tzapoceto set to the local
               // time.
               Popisi p = new Popisi() { naziv = naziv, lokacija = lokacija, stID = (byte)StatusiEnum.ESTAPOP.Nov, tzapoceto = DateTime.Now };

               _model.Popisi.Add(p);
               _model.SaveChanges();
            }
            osveziListuPopisa();
         }
         catch (Exception exc)
         {
            // Rethrows the same exception object, so an ArgumentException reaches the caller with
            // its type unchanged.
            throw exc;
         }
      }

      /// <summary>
      /// Every failure here, including the validation ArgumentExceptions, is rewrapped into a plain
      /// Exception whose text combines the ID with the inner messages, so callers cannot tell the
      /// cases apart by type.
      /// </summary>
      public void izmeniPopis(int? popID, string naziv, string lokacija)
      {
         try
         {
            if (popID != null)
            {
               if (naziv == null || naziv.Trim() == "") throw new ArgumentException("Obavezno je navesti naziv dokumenata.");
               if (lokacija == null || lokacija.Trim() == "") throw new ArgumentException("Obavezno je uneti lokaciju.");

               // Find returns the instance the shared context already tracks when there is one,
               // without going to the database, so the status check uses the values that instance
               // holds.
               Popisi pOld = model.Popisi.Find(popID);
               if (pOld != null)
               {
                  // Only counts whose status is below Zatvoren may be renamed. If no row has this
                  // ID, nothing happens.
                  if (pOld.stID < (byte)StatusiEnum.ESTAPOP.Zatvoren)
                  {
                     pOld.naziv = naziv;
                     pOld.lokacija = lokacija;

                     model.SaveChanges();

                     osveziListuPopisa();
                  }
                  else
                  {
                     // Thrown for counts at Zatvoren or above, and then rewrapped by the catch
                     // below.
                     throw new Exception(string.Format("Popis '{0}'({1:0}) je već poslat u NAVision.", pOld.naziv, pOld.popID));
                  }
               }

            }
            else
            {
               // A null ID ends here. Because null formats as an empty string, the wrapped message
               // reads "Popis () ne može da se menja." followed by this text.
               throw new ArgumentException("ID dokumenata nije dostavljen.");
            }
         }
         catch (Exception exc)
         {
            // For popID 12 and an inner message "X" this gives "Popis (12) ne može da se menja.
            // \n\r X". Format "0" prints the integer with no decimals.
            throw new Exception(string.Format("Popis ({0:0}) ne može da se menja. \n\r {1}", popID, exc.Message + (exc.InnerException != null ? "\n\r" + exc.InnerException.Message : "")));
         }
      }




      /// <summary>
      /// A null ID, or an ID with no row, returns without an error. Only a status at Zatvoren or
      /// above, or a database failure, throws.
      /// </summary>
      public void brisiPopis(int? popID)
      {
         try
         {
            if (popID != null)
            {
               Popisi p = model.Popisi.Find(popID);
               if (p != null)
               {
                  // Only counts below Zatvoren may be deleted.
                  if (p.stID < (byte)StatusiEnum.ESTAPOP.Zatvoren)
                  {
                     model.Popisi.Remove(p);
                     model.SaveChanges();

                     osveziListuPopisa();
                  }
                  else
                  {
                     throw new Exception(string.Format("Popis '{0}'({1:0}) je već poslat u NAVision.", p.naziv, p.popID));
                  }
               }

            }
         }
         catch (Exception exc)
         {
            throw new Exception(string.Format("Popis ({0:0}) ne može da se briše. \n\r {1}", popID, exc.Message + (exc.InnerException != null ? "\n\r" + exc.InnerException.Message : "")));
         }
      }

      /// <summary>
      /// Does nothing when selpop is null. Otherwise it reloads the count, runs the closing stored
      /// procedure and then marks the count Zatvoren locally.
      /// </summary>
      public void zakljuciPopis(PopisiAgregat selpop)
      {
         try
         {
            if (model != null && selpop != null)
            {
               // obavezno je ucitati entitet pre nego sto se on menja
               model.Entry(selpop.popis).Reload();

               try
               {
                  // The stored procedure runs first. The local status becomes Zatvoren and is
                  // saved only if the procedure returns without an exception.
                  model.SELVARO_P_S_ZakljuciPopis_NAV(selpop.popis.popID);

                  // update local table Popisi
                  selpop.popis.stID = (byte)StatusiEnum.ESTAPOP.Zatvoren;
                  // Saves the status change together with anything else the shared context has
                  // pending.
                  model.SaveChanges();
               }
               catch (Exception exc)
               {
                  // The new exception carries the inner messages only as text, with no
                  // InnerException attached. The first message follows the fixed text with no
                  // separator.
                  throw new Exception("Pojavio se problem prilikom predaje dokumenata u NAV bazu." + exc.Message + (exc.InnerException != null ? "\n\r" + exc.InnerException.Message : ""));
               }
            }
         }
         catch (Exception exc)
         {
            throw exc;
         }
      }

      /// <summary>
      /// Turning AutoDetectChanges off speeds up the Find and Reload calls in the loop. The finally
      /// block turns it back on even when an exception escapes.
      /// </summary>
      public void syncPopise(int[] popIDs, int? linecount)
      {
         try
         {
            model.Configuration.AutoDetectChangesEnabled = false;

            // ako se loadovalo drugom metodom, posle predaje to treba raditi, radi izbegavanja zaglavljivanja
            if (listaPopisa.Count() > linecount && linecount != null)
            {
               // The lifted comparison is false when linecount is null, so null always takes the
               // incremental path. For example, a list of 10 with linecount 8 reloads everything,
               // and with linecount 12 it goes through the IDs.
               pribaviListuPopisa();
            }
            else
            {
               if(popIDs != null)
               {
                  foreach(int popID in popIDs)
                  {
                     // Find may return an already tracked instance, so the Reload that follows
                     // makes sure stID reflects the database before the status check.
                     Popisi pop = model.Popisi.Find(popID);

                     if(pop != null)
                     {

                        //obavezno je ucitati entitet pre nego sto se on menja
                        model.Entry(pop).Reload();

                        // Linear search of the bound list by count ID. FirstOrDefault gives null
                        // when the count is not listed yet.
                        PopisiAgregat popagg = listaPopisa.Where(i => i.popis.popID == popID).FirstOrDefault();

                        // Counts already in the list at status Zatvoren or above are removed. IDs not
                        // in the list are fetched and appended. Counts in the list below Zatvoren are
                        // kept as they are, and their line figures are not recalculated here.
                        if(popagg != null && popagg.popis.stID >= (byte)StatusiEnum.ESTAPOP.Zatvoren)
                        {
                           // rekalkulacija statusa za dešavanja nad ovakvim objektima nema smisla, dakle ovaj agregat se remove-uje
                           listaPopisa.Remove(popagg);
                           // Skips the fetch below, so a removed count is not added back in the
                           // same pass.
                           continue;
                        }

                        if(popagg == null)
                        {
                           // The status filter above applies only to aggregates already listed. An
                           // unlisted ID is appended whatever its status, provided pribaviPopis
                           // finds the row.
                           popagg = pribaviPopis(popID);
                           if (popagg != null) listaPopisa.Add(popagg);
                        }
                     }

                  }
               }
            }

         }
         catch (Exception exc)
         {
            throw exc;
         }
         finally
         {
            model.Configuration.AutoDetectChangesEnabled = true;
         }
      }

      /// <summary>
      /// Needs trenutniPopis and its linije to be set, as getLinijePopisa does. Each line ID is
      /// reloaded from the database and then either refreshes the matching row or is appended as a
      /// new one.
      /// </summary>
      public void syncPopisLinije(int[] popaIDs, int? linecount)
      {
         try
         {
            model.Configuration.AutoDetectChangesEnabled = false;

            // ako se loadovalo drugom metodom, posle predaje to treba raditi, radi izbegavanja zaglavljivanja
            if (listaPopisa.Count() > linecount && linecount != null)
            {
               pribaviListuPopisa();
            }
            else
            {
               if (popaIDs != null)
               {
                  foreach (int popaID in popaIDs)                     
                  {
                     PopisiLinijeZadaci ps = model.PopisiLinijeZadaci.Find(popaID);

                     // Lines of other counts do not belong to the current count's list.
                     if (ps != null && ps.popID == _currentPopis.popis.popID)
                     {

                        //obavezno je ucitati entitet pre nego sto se on menja
                        model.Entry(ps).Reload();

                        // Rows are matched by popaID. A line that no longer exists in the database
                        // is not removed from the list by this method.
                        LinijaPopisa pgp = _currentPopis.linije.Where(i => i.popaID == ps.popaID).FirstOrDefault();

                        if (pgp == null)
                        {
                           // novi
                           pgp = new LinijaPopisa();
                           popuniLinijuPopisa(ref pgp, ps);

                           // The row is added only after it is filled, so the bound list never
                           // shows an empty LinijaPopisa.
                           _currentPopis.linije.Add(pgp);
                        }
                        else
                        {
                           // existing
                           popuniLinijuPopisa(ref pgp, ps);
                        }
                     }
                  }
               }
            }

         }
         catch (Exception exc)
         {
            throw exc;
         }
         finally
         {
            model.Configuration.AutoDetectChangesEnabled = true;
         }
      }

      /// <summary>
      /// Copies one database line into a display row, reading the article, unit and station names
      /// through the navigation properties. It then recomputes the address status with the same
      /// rule getLinijePopisa uses.
      /// </summary>
      void popuniLinijuPopisa(ref LinijaPopisa pl, PopisiLinijeZadaci ps)
      {
         try
         {
            if (pl != null && ps != null)
            {
               pl.adresa = ps.adrpolice;
               pl.artID = ps.artID;
               pl.artikal = ps.Artikli.artikal;
               pl.kolicina = ps.kolicina;
               pl.opis = ps.Artikli.opis;
               pl.popaID = ps.popaID;
               pl.popID = ps.popID;
               pl.sifraJM = ps.Artikli.JediniceMere.sifraJM;
               pl.stanica = ps.Stanice.nazivStanice;
               pl.stnID = ps.stnID;
               pl.vreme = ps.tzapoceto;
            }
            // same across the line - samo tipično adrese moraju biti ažurne
            pl.stdAdresa = ps.Artikli.adrpolice;
            // Both standard addresses are read from the article on every call, so address changes
            // on the article show up on the next sync of the line.
            pl.stdAdresa2 = ps.Artikli.adrpolice2;

            // String == is an ordinal, case-sensitive comparison. Two null addresses count as
            // equal, so a line with no address and an article with no standard address is classed
            // Primarna.
            if (pl.adresa == pl.stdAdresa)
            {
               // The order of the checks matters: if both standard addresses equal the line
               // address, Primarna wins. For example, adresa "B2" with stdAdresa "A1" and
               // stdAdresa2 "B2" becomes Sekundarna.
               pl.adrStatus = (byte)StatusiEnum.ESTATADR.Primarna;
            }
            else if (pl.adresa == pl.stdAdresa2)
            {
               pl.adrStatus = (byte)StatusiEnum.ESTATADR.Sekundarna;
            }
            else
            {
               pl.adrStatus = (byte)StatusiEnum.ESTATADR.Nepoznata;
            }

            // Stores the enum member name, for example "Primarna", for display.
            pl.adrStatusString = ((StatusiEnum.ESTATADR)pl.adrStatus).ToString();
         }
         catch (Exception exc)
         {
            throw exc;
         }
      }

      /// <summary>
      /// Rebuilds the station aggregates of the current count with change detection off, and
      /// restores change detection in finally. ReloadStanice itself returns early when no count is
      /// selected.
      /// </summary>
      public void syncPopiseStanice(PopisChangePoller.PopStanID[] pstnIDs, int? linecount)
      {
         try
         {
            model.Configuration.AutoDetectChangesEnabled = false;

            ReloadStanice();

         }
         catch (Exception exc)
         {
            throw exc;
         }
         finally
         {
            model.Configuration.AutoDetectChangesEnabled = true;
         }
      }
      /// <summary>
      /// Swaps in a fresh context and drops everything the old one tracked. Aggregates already in
      /// listaPopisa still reference entities loaded by the disposed context.
      /// </summary>
      private void cleanupData()
      {
         model?.Dispose();
         model = SolviTec.DataFactories.ModelFactory.getSELVAROModel();
      }


      /// <summary>
      /// Returns the BindingList stored on the current count after refilling it in place, or null
      /// when no count is selected.
      /// </summary>
      public BindingList<StaniceAgregat> getStanice()
      {
         BindingList<StaniceAgregat> retVal = null;

         if (_currentPopis != null)
         {
            ReloadStanice();

            retVal = _currentPopis.stanice;
         }

         return retVal;
      }


      public void ReloadStanice()
      {
         if (_currentPopis != null)
         {
            // The view is grouped per station. For example, a station with view rows popID 5, 7
            // and null, with 5 as the current count, gets dodeljena = true and dokumenata = 2.
            // nepoznateAdrese comes from the row of the current count and is false when the
            // station has no such row. The key is grouped as int: the model keys the view on stnID
            // alone, and EF drops a grouping on the key, which left one entry per view row.
            IQueryable<StaniceAgregat> query = model.SELVARO_VW_Stanice_Popisi.GroupBy(stn => (int)stn.stnID).Select(grp => new StaniceAgregat
            {
               stnID = grp.FirstOrDefault().stnID,
               nepoznateAdrese = grp.Where(i => i.popID == _currentPopis.popis.popID).Any() ? (bool)grp.Where(i => i.popID == _currentPopis.popis.popID).FirstOrDefault().nepAdrese : false,
               nazivStanice = grp.FirstOrDefault().nazivStanice,
               dodeljena = (grp.Where(i => i.popID != null && i.popID == _currentPopis.popis.popID).Any()),
               dokumenata = (grp.Where(i => i.popID != null).Select(i => i.popID).Distinct().Count()),
            });

            // An existing list is cleared rather than replaced, so controls bound to that instance
            // stay attached.
            if (_currentPopis.stanice == null)
            {
               _currentPopis.stanice = new BindingList<StaniceAgregat>();
            }
            else
            {
               _currentPopis.stanice.Clear();
            }

            // Enumerating runs the grouped query once. The current count's popID is read from
            // _currentPopis when the query executes, not when it is built.
            foreach (StaniceAgregat stn in query)
            {
               _currentPopis.stanice.Add(stn);
            }



         }
      }

      /// <summary>
      /// Loads every line of the current count, joined with Artikli to get the article's standard
      /// addresses. It refills the stored linije list in place and returns it, or returns null when
      /// no count is selected.
      /// </summary>
      public BindingList<LinijaPopisa> getLinijePopisa()
      {
         BindingList<LinijaPopisa> retVal;
         IQueryable<LinijaPopisa> query;

         if (_currentPopis != null)
         {
            query = from pop in model.PopisiLinijeZadaci
                    join art in model.Artikli
                     on pop.artID equals art.artID
                    where pop.popID == _currentPopis.popis.popID
                    select new LinijaPopisa
                    {
                       popID = pop.popID,
                       popaID = pop.popaID,
                       artikal = pop.Artikli.artikal,
                       opis = pop.Artikli.opis,
                       adresa = pop.adrpolice,
                       stdAdresa = art.adrpolice,
                       stdAdresa2 = art.adrpolice2,
                       kolicina = pop.kolicina,
                       sifraJM = pop.Artikli.JediniceMere.sifraJM,
                       vreme = pop.tzapoceto,
                       stnID = pop.stnID,
                       stanica = pop.Stanice.nazivStanice,
                       adrStatus = 0
                    };

            // Clearing instead of creating a new list keeps any grid bound to linije attached.
            if (_currentPopis.linije == null)
            {
               _currentPopis.linije = new BindingList<LinijaPopisa>();
            }
            else
            {
               _currentPopis.linije.Clear();
            }

            foreach (LinijaPopisa lpop in query)
            {
               _currentPopis.linije.Add(lpop);
               // Classification runs in memory after materialisation; the query sets adrStatus to
               // 0 only as a placeholder. The rule matches popuniLinijuPopisa, and two null
               // addresses compare as equal.
               if (lpop.adresa == lpop.stdAdresa)
               {
                  lpop.adrStatus = (byte)StatusiEnum.ESTATADR.Primarna;
               }
               else if (lpop.adresa == lpop.stdAdresa2)
               {
                  lpop.adrStatus = (byte)StatusiEnum.ESTATADR.Sekundarna;
               }
               else
               {
                  lpop.adrStatus = (byte)StatusiEnum.ESTATADR.Nepoznata;
               }

               lpop.adrStatusString = ((StatusiEnum.ESTATADR)lpop.adrStatus).ToString();
            }

            retVal = _currentPopis.linije;
         }
         else
         {
            retVal = null;
         }

         return retVal;
      }

      /// <summary>
      /// activate true adds a PopisiStanice row for the station, and false removes it. Asking for
      /// the state the station is already in throws. When sta, model or the current count is null,
      /// the method does nothing.
      /// </summary>
      public void actDeactStanicu(bool activate, StaniceAgregat sta)
      {
         if (sta != null && model != null && _currentPopis != null)
         {
            try
            {
               PopisiAgregat pag = _currentPopis;
               Popisi pop = pag.popis;
               model.Entry(pop).Reload();

               PopisiStanice ps = null;

               // pribavljanje entiteta
               foreach (PopisiStanice stn in pop.PopisiStanice)
               {
                  if (stn.stnID == sta.stnID)
                  {
                     model.Entry(stn).Reload();
                     ps = stn;
                     break;
                  }
               }

               if (activate == false)
               {
                  if (ps != null)
                  {
                     pop.PopisiStanice.Remove(ps);
                     model.SaveChanges();
                  }
                  else
                  {
                     throw new Exception("Tražena stanica ne postoji na listi stanica kojima je dodeljen popis.");
                  }
               }
               else
               {
                  if (ps == null)
                  {
                     // stnID is cast to short for the entity, and dodeljen records the local
                     // assignment time.
                     pop.PopisiStanice.Add(new PopisiStanice() { stnID = (short)sta.stnID, popID = _currentPopis.popis.popID, dodeljen = DateTime.Now });
                     model.SaveChanges();
                  }
                  else
                  {
                     throw new Exception("Traženoj stanici je popis već dodeljen.");
                  }
               }

               // Rebuilds the station aggregates so that dodeljena and dokumenata reflect the
               // saved change.
               ReloadStanice();
            }
            catch (Exception exc)
            {
               // The wrapper keeps the original exception as InnerException and also appends its
               // message to the text.
               throw new Exception("Došlo je do problema prilikom aktivacije/deaktivacije popisa na stanici. \n\r" + exc.Message, exc);
            }
         }
      }

      /// <summary>
      /// Sets the nepAdrese flag on the current count's assignment row for the station. It throws
      /// when the station has no such row.
      /// </summary>
      public void postaviNepoznateAdrese(bool dozvoljeno, StaniceAgregat sta)
      {
         if (sta != null && model != null && _currentPopis != null)
         {
            try
            {
               PopisiStanice ps = null;

               IQueryable<PopisiStanice> query = from pst in model.PopisiStanice
                                                 where pst.popID == _currentPopis.popis.popID && pst.stnID == sta.stnID
                                                 select pst;

               // Queries the database and returns the tracked entity, so the change below is saved
               // through the shared context.
               ps = query.FirstOrDefault();

               if (ps != null)
               {
                  ps.nepAdrese = dozvoljeno;

                  model.SaveChanges();
               }
               else
               {
                  throw new Exception("Popis nije aktivan na datoj stanici.");
               }

            }
            catch (Exception exc)
            {
               throw new Exception("Došlo je do problema prilikom promene podataka popisa. \n\r" + exc.Message, exc);
            }
            finally
            {
               // Runs in finally so that the station list is rebuilt from the database even when
               // the update fails.
               ReloadStanice();
            }
         }
      }


      protected void OnPropertyChanged(string name)
      {
         // Copying the delegate to a local keeps a handler removed between the null check and the
         // call from causing a null reference.
         PropertyChangedEventHandler handler = PropertyChanged;
         if (handler != null)
         {
            handler(this, new PropertyChangedEventArgs(name));
         }
      }

      /// <summary>
      /// A second call does nothing. After the first call, the shared context and the list are
      /// null.
      /// </summary>
      public void Dispose()
      {
         if (!disposing)
         {
            disposing = true;
            if (listaPopisa != null)
            {
               listaPopisa.Clear();
               listaPopisa = null;
            }

            if (model != null)
            {
               model.Dispose();
               model = null;
            }
         }
      }
   }

   /// <summary>
   /// One line of a count prepared for display. adrStatus holds an ESTATADR value as a byte and
   /// adrStatusString holds its name, set by getLinijePopisa or popuniLinijuPopisa.
   /// </summary>
   public class LinijaPopisa
   {
      public int popaID { get; set; }
      public int popID { get; set; }
      public int artID { get; set; }
      public string artikal { get; set; }
      public string opis { get; set; }
      public string adresa { get; set; }
      public string stdAdresa { get; set; } 
      public string stdAdresa2 { get; set; }
      public decimal? kolicina { get; set; }
      public string sifraJM { get; set; }
      public DateTime? vreme { get; set; }
      public byte adrStatus { get; set; }
      public string adrStatusString { get; set; }
      public short? stnID { get; set; }
      public string stanica { get; set; }
   }

   /// <summary>
   /// A count entity with summary figures over its lines, computed by pribaviPopis. linije and
   /// stanice stay null until getLinijePopisa or ReloadStanice fill them for the current count.
   /// </summary>
   public class PopisiAgregat
   {
      public Popisi popis { get; set; }
      public byte? minZstatus { get; set; }
      public byte? maxZstatus { get; set; }
      public byte[] minZversion { get; set; }
      public byte[] maxZversion { get; set; }
      public int? brojLinijaPopisa { get; set; }
      public BindingList<LinijaPopisa> linije { get; set; }
      public BindingList<StaniceAgregat> stanice { get; set; }
   }

}
