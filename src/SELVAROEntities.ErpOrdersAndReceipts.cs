/*
 * Wraps database stored procedures as typed methods on the Entity Framework 6 context: item cross
 * references, manufacturer descriptions, units of measure, vendors, and order and receipt headers,
 * lines and signals. Each method turns its arguments into ObjectParameter instances and runs the
 * matching function import through the ObjectContext that the DbContext wraps. A null argument
 * becomes a typed parameter with no value, so the database receives NULL instead of the call
 * failing. Most calls return ExecuteFunction's int, and the two SELECT methods return streamed
 * ObjectResult rows. Line inserts, the signal insert and the quantity lookup take caller-built
 * ObjectParameter objects, and the procedure writes values back into them.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using BasicUtils;
using System.Data.Common;

namespace SolviTec
{
	public partial class SELVAROEntities : DbContext
	{
		/// <summary>
		/// Runs the pNAV_mp_CrossReference_INSERT function import and returns ExecuteFunction's
		/// int, which for a non-query call is the affected-row count the provider reports. Each
		/// ObjectParameter name must match the function import's parameter name in the model
		/// exactly. Renaming one here without changing the model still compiles but fails when the
		/// call runs.
		/// </summary>
		public virtual int pNAV_mp_CrossReference_INSERT(string item_No, string unit_of_Measure, string cross_Reference_No_)
		{
            // The name/value constructor takes the parameter type from the value, and a null value
            // has no type. So a null string goes through the name/type constructor instead, which
            // declares a string parameter with no value. For example, item_No = null sends Item_No
            // as a string NULL.
            var item_NoParameter = item_No != null ?
                new ObjectParameter("Item_No", item_No) :
                new ObjectParameter("Item_No", typeof(string));
    
	        var unit_of_MeasureParameter = unit_of_Measure != null ?
	            new ObjectParameter("Unit_of_Measure", unit_of_Measure) :
	            new ObjectParameter("Unit_of_Measure", typeof(string));
	    
	        var cross_Reference_No_Parameter = cross_Reference_No_ != null ?
	            new ObjectParameter("Cross_Reference_No_", cross_Reference_No_) :
	            new ObjectParameter("Cross_Reference_No_", typeof(string));
	    
	        // DbContext has no ExecuteFunction of its own. The cast to IObjectContextAdapter
	        // reaches the underlying ObjectContext, which binds these parameters to the function
	        // import and runs it.
	        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("pNAV_mp_CrossReference_INSERT", item_NoParameter, unit_of_MeasureParameter, cross_Reference_No_Parameter);
		}

		/// <summary>
		/// Takes the previous cross reference number and the new one as separate arguments, and
		/// sends both to the procedure. A caller changing the value therefore has to pass the old
		/// one too; leaving oLD_Cross_Reference_No_ null sends NULL for it.
		/// </summary>
		public virtual int pNAV_mp_CrossReference_UPDATE(string item_No, string unit_of_Measure, string oLD_Cross_Reference_No_, string cross_Reference_No_)
		{
            var item_NoParameter = item_No != null ?
                new ObjectParameter("Item_No", item_No) :
                new ObjectParameter("Item_No", typeof(string));
    
            var unit_of_MeasureParameter = unit_of_Measure != null ?
                new ObjectParameter("Unit_of_Measure", unit_of_Measure) :
                new ObjectParameter("Unit_of_Measure", typeof(string));
    
            // The parameter name keeps the upper-case OLD prefix that the model uses, even though
            // the C# argument begins with oLD.
            var oLD_Cross_Reference_No_Parameter = oLD_Cross_Reference_No_ != null ?
                new ObjectParameter("OLD_Cross_Reference_No_", oLD_Cross_Reference_No_) :
                new ObjectParameter("OLD_Cross_Reference_No_", typeof(string));
    
            var cross_Reference_No_Parameter = cross_Reference_No_ != null ?
                new ObjectParameter("Cross_Reference_No_", cross_Reference_No_) :
                new ObjectParameter("Cross_Reference_No_", typeof(string));
    
            // This method never compares the old and new values. When both are equal, the
            // procedure still runs and the row count it reports is returned unchanged.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("pNAV_mp_CrossReference_UPDATE", item_NoParameter, unit_of_MeasureParameter, oLD_Cross_Reference_No_Parameter, cross_Reference_No_Parameter);
		}

		/// <summary>
		/// Sends a single Code value. Everything that happens with it is defined by the stored
		/// procedure, not by this method.
		/// </summary>
		public virtual int pNAV_mp_ManufacturerDescription_INSERT(string code)
		{
            var codeParameter = code != null ?
                new ObjectParameter("Code", code) :
                new ObjectParameter("Code", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("pNAV_mp_ManufacturerDescription_INSERT", codeParameter);

		}

		/// <summary>
		/// Takes the same single Code argument as the insert, so the two methods differ only in
		/// which function import name they execute.
		/// </summary>
		public virtual int pNAV_mp_ManufacturerDescription_UPDATE(string code)
		{
            var codeParameter = code != null ?
                new ObjectParameter("Code", code) :
                new ObjectParameter("Code", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("pNAV_mp_ManufacturerDescription_UPDATE", codeParameter);
		}

		/// <summary>
		/// Both Item_No and Code are sent, and either can be NULL independently. The method itself
		/// enforces no pairing between them.
		/// </summary>
		public virtual int pNAV_mp_UnitOfMeasure_UPDATE(string item_No, string code)
		{
            var item_NoParameter = item_No != null ?
                new ObjectParameter("Item_No", item_No) :
                new ObjectParameter("Item_No", typeof(string));
    
	        var codeParameter = code != null ?
	            new ObjectParameter("Code", code) :
	            new ObjectParameter("Code", typeof(string));
	    
	        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("pNAV_mp_UnitOfMeasure_UPDATE", item_NoParameter, codeParameter);
		}

		/// <summary>
		/// Sends one vendor number under the parameter name "No". A null number reaches the
		/// procedure as a string NULL.
		/// </summary>
		public virtual int pNAV_mp_Vendor_INSERT(string no)
		{
            var noParameter = no != null ?
                new ObjectParameter("No", no) :
                new ObjectParameter("No", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("pNAV_mp_Vendor_INSERT", noParameter);
		}

		/// <summary>
		/// The update has the same signature and parameter as the insert. Calling the wrong one
		/// compiles and runs, and only the procedure name decides the effect.
		/// </summary>
		public virtual int pNAV_mp_Vendor_UPDATE(string no)
		{
            var noParameter = no != null ?
                new ObjectParameter("No", no) :
                new ObjectParameter("No", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("pNAV_mp_Vendor_UPDATE", noParameter);
		}

		/// <summary>
		/// For Nullable&lt;int&gt;, HasValue picks the constructor: a present id is sent as its int
		/// value, and a missing one becomes a typed int NULL. For example, pID = 42 sends 42, and
		/// pID = null sends NULL declared as int.
		/// </summary>
		public virtual int PorudzbinaHeder_DELETE(Nullable<int> pID)
		{
            var pIDParameter = pID.HasValue ?
                new ObjectParameter("pID", pID) :
                new ObjectParameter("pID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PorudzbinaHeder_DELETE", pIDParameter);
		}

		/// <summary>
		/// Passes thirteen arguments, each mapped one-to-one to a parameter of the same name. Many
		/// are adjacent strings, so a caller using positional arguments that swaps two of them, say
		/// ship_to_Name and ship_to_Name_2, still compiles. Named arguments at the call site avoid
		/// that.
		/// </summary>
		public virtual int PorudzbinaHeder_INSERT(Nullable<int> pID, string sell_to_Name, string sell_to_Customer_No_, string ship_to_Name, string ship_to_Name_2, string ship_to_Address, string ship_to_Address_2, string ship_to_City, string ship_to_Post_Code, Nullable<System.DateTime> posting_Date, string customer_Posting_Group, Nullable<System.DateTime> t_Delivery_Period, string language_Code)
		{
            var pIDParameter = pID.HasValue ?
                new ObjectParameter("pID", pID) :
                new ObjectParameter("pID", typeof(int));
    
	        var sell_to_NameParameter = sell_to_Name != null ?
	            new ObjectParameter("Sell_to_Name", sell_to_Name) :
	            new ObjectParameter("Sell_to_Name", typeof(string));
	    
	        var sell_to_Customer_No_Parameter = sell_to_Customer_No_ != null ?
	            new ObjectParameter("Sell_to_Customer_No_", sell_to_Customer_No_) :
	            new ObjectParameter("Sell_to_Customer_No_", typeof(string));
	    
	        var ship_to_NameParameter = ship_to_Name != null ?
	            new ObjectParameter("Ship_to_Name", ship_to_Name) :
	            new ObjectParameter("Ship_to_Name", typeof(string));
	    
	        var ship_to_Name_2Parameter = ship_to_Name_2 != null ?
	            new ObjectParameter("Ship_to_Name_2", ship_to_Name_2) :
	            new ObjectParameter("Ship_to_Name_2", typeof(string));
	    
	        var ship_to_AddressParameter = ship_to_Address != null ?
	            new ObjectParameter("Ship_to_Address", ship_to_Address) :
	            new ObjectParameter("Ship_to_Address", typeof(string));
	    
	        var ship_to_Address_2Parameter = ship_to_Address_2 != null ?
	            new ObjectParameter("Ship_to_Address_2", ship_to_Address_2) :
	            new ObjectParameter("Ship_to_Address_2", typeof(string));
	    
	        var ship_to_CityParameter = ship_to_City != null ?
	            new ObjectParameter("Ship_to_City", ship_to_City) :
	            new ObjectParameter("Ship_to_City", typeof(string));
	    
	        var ship_to_Post_CodeParameter = ship_to_Post_Code != null ?
	            new ObjectParameter("Ship_to_Post_Code", ship_to_Post_Code) :
	            new ObjectParameter("Ship_to_Post_Code", typeof(string));
	    
	        // A null Posting_Date is declared as DateTime rather than string. The function import
	        // expects a date here, and the declared type must agree with it even when no value is
	        // sent.
	        var posting_DateParameter = posting_Date.HasValue ?
	            new ObjectParameter("Posting_Date", posting_Date) :
	            new ObjectParameter("Posting_Date", typeof(System.DateTime));
	    
	        var customer_Posting_GroupParameter = customer_Posting_Group != null ?
	            new ObjectParameter("Customer_Posting_Group", customer_Posting_Group) :
	            new ObjectParameter("Customer_Posting_Group", typeof(string));
	    
	        // Uses the same typed-NULL rule as Posting_Date: a missing T_Delivery_Period goes out
	        // as a DateTime parameter with no value.
	        var t_Delivery_PeriodParameter = t_Delivery_Period.HasValue ?
	            new ObjectParameter("T_Delivery_Period", t_Delivery_Period) :
	            new ObjectParameter("T_Delivery_Period", typeof(System.DateTime));
	    
	        var language_CodeParameter = language_Code != null ?
	            new ObjectParameter("Language_Code", language_Code) :
	            new ObjectParameter("Language_Code", typeof(string));
	    
	        // The int returned is the row count the provider reports, not a new id. Nothing is
	        // read back from this insert, because every parameter here is built locally and none
	        // comes from the caller.
	        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PorudzbinaHeder_INSERT", pIDParameter, sell_to_NameParameter, sell_to_Customer_No_Parameter, ship_to_NameParameter, ship_to_Name_2Parameter, ship_to_AddressParameter, ship_to_Address_2Parameter, ship_to_CityParameter, ship_to_Post_CodeParameter, posting_DateParameter, customer_Posting_GroupParameter, t_Delivery_PeriodParameter, language_CodeParameter);
		}
	
		/// <summary>
		/// Returns an ObjectResult that materializes PorudzbinaHeder_SELECT_Result rows as it is
		/// enumerated. An ObjectResult can be enumerated only once and keeps its reader open until
		/// it is fully read or disposed. Callers that need several passes should copy it to a list
		/// first.
		/// </summary>
		public virtual ObjectResult<PorudzbinaHeder_SELECT_Result> PorudzbinaHeder_SELECT(Nullable<int> pID)
		{
            var pIDParameter = pID.HasValue ?
                new ObjectParameter("pID", pID) :
                new ObjectParameter("pID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<PorudzbinaHeder_SELECT_Result>("PorudzbinaHeder_SELECT", pIDParameter);
		}

		/// <summary>
		/// Takes exactly the same thirteen parameters as PorudzbinaHeder_INSERT, in the same order.
		/// A change to the header columns has to be made in both methods and in both function
		/// imports.
		/// </summary>
		public virtual int PorudzbinaHeder_UPDATE(Nullable<int> pID, string sell_to_Name, string sell_to_Customer_No_, string ship_to_Name, string ship_to_Name_2, string ship_to_Address, string ship_to_Address_2, string ship_to_City, string ship_to_Post_Code, Nullable<System.DateTime> posting_Date, string customer_Posting_Group, Nullable<System.DateTime> t_Delivery_Period, string language_Code)
		{
            var pIDParameter = pID.HasValue ?
                new ObjectParameter("pID", pID) :
                new ObjectParameter("pID", typeof(int));
    
	        var sell_to_NameParameter = sell_to_Name != null ?
	            new ObjectParameter("Sell_to_Name", sell_to_Name) :
	            new ObjectParameter("Sell_to_Name", typeof(string));
	    
	        var sell_to_Customer_No_Parameter = sell_to_Customer_No_ != null ?
	            new ObjectParameter("Sell_to_Customer_No_", sell_to_Customer_No_) :
	            new ObjectParameter("Sell_to_Customer_No_", typeof(string));
	    
	        var ship_to_NameParameter = ship_to_Name != null ?
	            new ObjectParameter("Ship_to_Name", ship_to_Name) :
	            new ObjectParameter("Ship_to_Name", typeof(string));
	    
	        var ship_to_Name_2Parameter = ship_to_Name_2 != null ?
	            new ObjectParameter("Ship_to_Name_2", ship_to_Name_2) :
	            new ObjectParameter("Ship_to_Name_2", typeof(string));
	    
	        var ship_to_AddressParameter = ship_to_Address != null ?
	            new ObjectParameter("Ship_to_Address", ship_to_Address) :
	            new ObjectParameter("Ship_to_Address", typeof(string));
	    
	        var ship_to_Address_2Parameter = ship_to_Address_2 != null ?
	            new ObjectParameter("Ship_to_Address_2", ship_to_Address_2) :
	            new ObjectParameter("Ship_to_Address_2", typeof(string));
	    
	        var ship_to_CityParameter = ship_to_City != null ?
	            new ObjectParameter("Ship_to_City", ship_to_City) :
	            new ObjectParameter("Ship_to_City", typeof(string));
	    
	        var ship_to_Post_CodeParameter = ship_to_Post_Code != null ?
	            new ObjectParameter("Ship_to_Post_Code", ship_to_Post_Code) :
	            new ObjectParameter("Ship_to_Post_Code", typeof(string));
	    
	        var posting_DateParameter = posting_Date.HasValue ?
	            new ObjectParameter("Posting_Date", posting_Date) :
	            new ObjectParameter("Posting_Date", typeof(System.DateTime));
	    
	        var customer_Posting_GroupParameter = customer_Posting_Group != null ?
	            new ObjectParameter("Customer_Posting_Group", customer_Posting_Group) :
	            new ObjectParameter("Customer_Posting_Group", typeof(string));
	    
	        var t_Delivery_PeriodParameter = t_Delivery_Period.HasValue ?
	            new ObjectParameter("T_Delivery_Period", t_Delivery_Period) :
	            new ObjectParameter("T_Delivery_Period", typeof(System.DateTime));
	    
	        var language_CodeParameter = language_Code != null ?
	            new ObjectParameter("Language_Code", language_Code) :
	            new ObjectParameter("Language_Code", typeof(string));
	    
	        // Returns the provider's affected-row count. Zero can mean no header matched pID,
	        // though that depends on how the procedure reports rows.
	        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PorudzbinaHeder_UPDATE", pIDParameter, sell_to_NameParameter, sell_to_Customer_No_Parameter, ship_to_NameParameter, ship_to_Name_2Parameter, ship_to_AddressParameter, ship_to_Address_2Parameter, ship_to_CityParameter, ship_to_Post_CodeParameter, posting_DateParameter, customer_Posting_GroupParameter, t_Delivery_PeriodParameter, language_CodeParameter);
		}

		/// <summary>
		/// Deletes by paID, the key that PorudzbinaLinija_INSERT hands back through its paID output
		/// parameter.
		/// </summary>
		public virtual int PorudzbinaLinija_DELETE(Nullable<int> paID)
		{
            var paIDParameter = paID.HasValue ?
                new ObjectParameter("paID", paID) :
                new ObjectParameter("paID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PorudzbinaLinija_DELETE", paIDParameter);
		}

		/// <summary>
		/// The paID, artID and jmID arguments are output parameters that the caller creates and
		/// this method passes through untouched. Build each one with its exact name and a type, for
		/// example new ObjectParameter("paID", typeof(int)), then read its Value after this method
		/// returns. The pID argument, by contrast, is input only.
		/// </summary>
		public virtual int PorudzbinaLinija_INSERT(Nullable<int> pID, Nullable<int> line_No_, string no_, Nullable<decimal> qty_to_Ship, string unit_of_Measure_Code, ObjectParameter paID, ObjectParameter artID, ObjectParameter jmID)
		{
            var pIDParameter = pID.HasValue ?
                new ObjectParameter("pID", pID) :
                new ObjectParameter("pID", typeof(int));
    
            var line_No_Parameter = line_No_.HasValue ?
                new ObjectParameter("Line_No_", line_No_) :
                new ObjectParameter("Line_No_", typeof(int));
    
            var no_Parameter = no_ != null ?
                new ObjectParameter("No_", no_) :
                new ObjectParameter("No_", typeof(string));
    
            // Quantities are sent as decimal. A null qty_to_Ship becomes a decimal NULL, not zero.
            var qty_to_ShipParameter = qty_to_Ship.HasValue ?
                new ObjectParameter("Qty_to_Ship", qty_to_Ship) :
                new ObjectParameter("Qty_to_Ship", typeof(decimal));
    
	        var unit_of_Measure_CodeParameter = unit_of_Measure_Code != null ?
	            new ObjectParameter("Unit_of_Measure_Code", unit_of_Measure_Code) :
	            new ObjectParameter("Unit_of_Measure_Code", typeof(string));
	    
	        // The caller's output parameters come after the five inputs. They are the same objects
	        // the caller holds, so whatever the procedure writes into them can be read from the
	        // caller's references once the call completes.
	        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PorudzbinaLinija_INSERT", pIDParameter, line_No_Parameter, no_Parameter, qty_to_ShipParameter, unit_of_Measure_CodeParameter, paID, artID, jmID);
		}

        /// <summary>
        /// All four signal methods wrap their id the same way. None of them checks state, so START,
        /// FINISHED or DELETE reaches the database in whatever order callers issue them.
        /// </summary>
        public virtual int PorudzbinaSignal_DELETE(Nullable<int> pID)
        {
            var pIDParameter = pID.HasValue
                ? new ObjectParameter("pID", pID)
                : new ObjectParameter("pID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PorudzbinaSignal_DELETE", pIDParameter);
        }

        /// <summary>
        /// Sends only the id. The return value is the provider's row count, which a caller can
        /// check to see whether any row matched.
        /// </summary>
        public virtual int PorudzbinaSignal_FINISHED(Nullable<int> pID)
        {
            var pIDParameter = pID.HasValue
                ? new ObjectParameter("pID", pID)
                : new ObjectParameter("pID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PorudzbinaSignal_FINISHED", pIDParameter);
        }

        /// <summary>
        /// brojPorudzbine is the only input. The caller-supplied pID is an output parameter, named
        /// the same as the pID input of the other signal methods, and it receives the procedure's
        /// value. Create it as new ObjectParameter("pID", typeof(int)) and read its Value after the
        /// call.
        /// </summary>
        public virtual int PorudzbinaSignal_INSERT(string brojPorudzbine, ObjectParameter pID)
        {
            var brojPorudzbineParameter = brojPorudzbine != null
                ? new ObjectParameter("brojPorudzbine", brojPorudzbine)
                : new ObjectParameter("brojPorudzbine", typeof (string));

            return ((IObjectContextAdapter) this).ObjectContext.ExecuteFunction("PorudzbinaSignal_INSERT",
                brojPorudzbineParameter, pID);
        }

        /// <summary>
        /// START uses the same single-id wrapping as FINISHED and DELETE. Only the function import
        /// name differs.
        /// </summary>
        public virtual int PorudzbinaSignal_START(Nullable<int> pID)
        {
            var pIDParameter = pID.HasValue
                ? new ObjectParameter("pID", pID)
                : new ObjectParameter("pID", typeof (int));

            return ((IObjectContextAdapter) this).ObjectContext.ExecuteFunction("PorudzbinaSignal_START", pIDParameter);
        }

		/// <summary>
		/// Sends paID as input and passes the caller's qty ObjectParameter through as an output.
		/// The quantity arrives in qty.Value, not in the returned int, which stays the provider's
		/// row count. Create qty with the exact name "qty" and a type before calling.
		/// </summary>
		public virtual int PribaviPikiraneKolicine(Nullable<int> paID, ObjectParameter qty)
		{
			var paIDParameter = paID.HasValue ?
				new ObjectParameter("paID", paID) :
				new ObjectParameter("paID", typeof(int));
	
			return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PribaviPikiraneKolicine", paIDParameter, qty);
		}

		/// <summary>
		/// Deletes a receipt header by prID. Whether its lines are removed as well is decided by
		/// the procedure, not here.
		/// </summary>
		public virtual int PrijemHeder_DELETE(Nullable<int> prID)
		{
            var prIDParameter = prID.HasValue ?
                new ObjectParameter("prID", prID) :
                new ObjectParameter("prID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PrijemHeder_DELETE", prIDParameter);
		}

		/// <summary>
		/// prID is sent as an input like every other argument, so the caller chooses the header id.
		/// Nothing is returned through an output parameter.
		/// </summary>
		public virtual int PrijemHeder_INSERT(Nullable<int> prID, string buy_from_Vendor_Name, string buy_from_Vendor_No_, string vendor_Shipment_No_, Nullable<System.DateTime> posting_Date, string vendor_Posting_Group)
		{
            var prIDParameter = prID.HasValue ?
                new ObjectParameter("prID", prID) :
                new ObjectParameter("prID", typeof(int));
    
	        var buy_from_Vendor_NameParameter = buy_from_Vendor_Name != null ?
	            new ObjectParameter("Buy_from_Vendor_Name", buy_from_Vendor_Name) :
	            new ObjectParameter("Buy_from_Vendor_Name", typeof(string));
	    
	        var buy_from_Vendor_No_Parameter = buy_from_Vendor_No_ != null ?
	            new ObjectParameter("Buy_from_Vendor_No_", buy_from_Vendor_No_) :
	            new ObjectParameter("Buy_from_Vendor_No_", typeof(string));
	    
	        var vendor_Shipment_No_Parameter = vendor_Shipment_No_ != null ?
	            new ObjectParameter("Vendor_Shipment_No_", vendor_Shipment_No_) :
	            new ObjectParameter("Vendor_Shipment_No_", typeof(string));
	    
	        // The receipt's Posting_Date follows the same typed DateTime NULL rule as the order
	        // header's dates.
	        var posting_DateParameter = posting_Date.HasValue ?
	            new ObjectParameter("Posting_Date", posting_Date) :
	            new ObjectParameter("Posting_Date", typeof(System.DateTime));
	    
	        var vendor_Posting_GroupParameter = vendor_Posting_Group != null ?
	            new ObjectParameter("Vendor_Posting_Group", vendor_Posting_Group) :
	            new ObjectParameter("Vendor_Posting_Group", typeof(string));
	    
	        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PrijemHeder_INSERT", prIDParameter, buy_from_Vendor_NameParameter, buy_from_Vendor_No_Parameter, vendor_Shipment_No_Parameter, posting_DateParameter, vendor_Posting_GroupParameter);
		}
	
		/// <summary>
		/// Streams PrijemHeder_SELECT_Result rows with the same single-pass rules as the order
		/// header SELECT. A null prID sends an int NULL, and how the procedure treats that is
		/// defined in the database.
		/// </summary>
		public virtual ObjectResult<PrijemHeder_SELECT_Result> PrijemHeder_SELECT(Nullable<int> prID)
		{
            var prIDParameter = prID.HasValue ?
                new ObjectParameter("prID", prID) :
                new ObjectParameter("prID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<PrijemHeder_SELECT_Result>("PrijemHeder_SELECT", prIDParameter);
		}

		/// <summary>
		/// Mirrors PrijemHeder_INSERT argument for argument. The two methods have to stay aligned
		/// with each other and with their function imports.
		/// </summary>
		public virtual int PrijemHeder_UPDATE(Nullable<int> prID, string buy_from_Vendor_Name, string buy_from_Vendor_No_, string vendor_Shipment_No_, Nullable<System.DateTime> posting_Date, string vendor_Posting_Group)
		{
            var prIDParameter = prID.HasValue ?
                new ObjectParameter("prID", prID) :
                new ObjectParameter("prID", typeof(int));
    
	        var buy_from_Vendor_NameParameter = buy_from_Vendor_Name != null ?
	            new ObjectParameter("Buy_from_Vendor_Name", buy_from_Vendor_Name) :
	            new ObjectParameter("Buy_from_Vendor_Name", typeof(string));
	    
	        var buy_from_Vendor_No_Parameter = buy_from_Vendor_No_ != null ?
	            new ObjectParameter("Buy_from_Vendor_No_", buy_from_Vendor_No_) :
	            new ObjectParameter("Buy_from_Vendor_No_", typeof(string));
	    
	        var vendor_Shipment_No_Parameter = vendor_Shipment_No_ != null ?
	            new ObjectParameter("Vendor_Shipment_No_", vendor_Shipment_No_) :
	            new ObjectParameter("Vendor_Shipment_No_", typeof(string));
	    
	        var posting_DateParameter = posting_Date.HasValue ?
	            new ObjectParameter("Posting_Date", posting_Date) :
	            new ObjectParameter("Posting_Date", typeof(System.DateTime));
	    
	        var vendor_Posting_GroupParameter = vendor_Posting_Group != null ?
	            new ObjectParameter("Vendor_Posting_Group", vendor_Posting_Group) :
	            new ObjectParameter("Vendor_Posting_Group", typeof(string));
	    
	        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PrijemHeder_UPDATE", prIDParameter, buy_from_Vendor_NameParameter, buy_from_Vendor_No_Parameter, vendor_Shipment_No_Parameter, posting_DateParameter, vendor_Posting_GroupParameter);
		}

		/// <summary>
		/// Deletes one receipt line by praID, the key that PrijemLinija_INSERT writes into its
		/// praID output parameter.
		/// </summary>
		public virtual int PrijemLinija_DELETE(Nullable<int> praID)
		{
            var praIDParameter = praID.HasValue ?
                new ObjectParameter("praID", praID) :
                new ObjectParameter("praID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PrijemLinija_DELETE", praIDParameter);
		}

		/// <summary>
		/// Follows the same output-parameter contract as PorudzbinaLinija_INSERT, with praID in
		/// place of paID. The caller must build praID, artID and jmID with those exact names and
		/// read their values after the call.
		/// </summary>
		public virtual int PrijemLinija_INSERT(Nullable<int> prID, Nullable<int> line_No_, string no_, Nullable<decimal> qty_to_Receive, string unit_of_Measure_Code, ObjectParameter praID, ObjectParameter artID, ObjectParameter jmID)
		{
            var prIDParameter = prID.HasValue ?
                new ObjectParameter("prID", prID) :
                new ObjectParameter("prID", typeof(int));
    
            var line_No_Parameter = line_No_.HasValue ?
                new ObjectParameter("Line_No_", line_No_) :
                new ObjectParameter("Line_No_", typeof(int));
    
            var no_Parameter = no_ != null ?
                new ObjectParameter("No_", no_) :
                new ObjectParameter("No_", typeof(string));
    
            // A missing qty_to_Receive is sent as a decimal NULL, which the procedure receives
            // differently from an explicit 0.
            var qty_to_ReceiveParameter = qty_to_Receive.HasValue ?
                new ObjectParameter("Qty_to_Receive", qty_to_Receive) :
                new ObjectParameter("Qty_to_Receive", typeof(decimal));
    
	        var unit_of_Measure_CodeParameter = unit_of_Measure_Code != null ?
	            new ObjectParameter("Unit_of_Measure_Code", unit_of_Measure_Code) :
	            new ObjectParameter("Unit_of_Measure_Code", typeof(string));
	    
	        // Both line-insert methods pass artID and jmID under the same names, so one pair of
	        // caller-built parameter objects can be reused between calls if it is rebuilt or reset
	        // for each.
	        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PrijemLinija_INSERT", prIDParameter, line_No_Parameter, no_Parameter, qty_to_ReceiveParameter, unit_of_Measure_CodeParameter, praID, artID, jmID);
		}
	}
}
