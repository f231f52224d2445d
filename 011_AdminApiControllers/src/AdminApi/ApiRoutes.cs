/*
 * Supplies the route templates that controllers place in ASP.NET Core routing attributes, with one
 * nested static class per admin area. Most groups pair a Base prefix for a class-level Route
 * attribute with short relative templates for action attributes, and ASP.NET Core joins the two:
 * AgencyTopup's Base plus Approve serves "api/paymentmanagement/agencytopup/approve". The other
 * groups give full paths that already start with api/. Nothing is computed at run time and no
 * state is shared. A controller, its action parameter names and any client that builds URLs must
 * all agree on the same literal segments and parameter names.
 */
namespace AdminApi;

/// <summary>
/// Route constants for AdminApi controllers. Use these to build Route and Action HttpGet/HttpPost/etc. attributes.
/// </summary>
public static class ApiRoutes
{
    /// <summary>
    /// The values are const because attribute arguments must be compile-time constants, and static
    /// readonly fields are not. A const string is copied into every assembly that references it, so
    /// a changed path only reaches those callers once they are rebuilt. Each nested class is its
    /// own scope, which is why names such as List, Save or Toggle can repeat across groups without
    /// clashing.
    /// </summary>
    public static class APIAccessConfiguration
    {
        /// <summary>
        /// Base has no leading slash. Used as a controller-level Route, it becomes the prefix for
        /// every relative template in this class, so List is served at
        /// "api/apiaccessconfiguration/list".
        /// </summary>
        public const string Base   = "api/apiaccessconfiguration";
        public const string List   = "list";
        /// <summary>
        /// The :long constraint lets this segment match only text that parses as a 64-bit integer.
        /// "api/apiaccessconfiguration/42" reaches the action with id 42.
        /// "api/apiaccessconfiguration/abc" does not match this template, and if no other template
        /// takes it the request ends in a 404.
        /// </summary>
        public const string ById   = "{id:long}";
        public const string Save   = "save";
        /// <summary>
        /// The name inside the braces must equal the action method's parameter name for the route
        /// value to bind. Renaming id here without renaming the parameter would leave the action
        /// without the id from the path.
        /// </summary>
        public const string Toggle = "{id:long}/toggle";
    }
    public static class AboutUs
    {
        public const string Base   = "api/cms/aboutus";
        public const string List   = "list";
        /// <summary>
        /// Pages is a plain literal, so "api/cms/aboutus/pages" is never read as GetById: the text
        /// pages fails the :long constraint on the id segment.
        /// </summary>
        public const string Pages  = "pages";
        public const string GetById = "{id:long}";
        public const string Save   = "save";
        public const string Toggle = "{id:long}/toggle";
        /// <summary>
        /// Delete uses exactly the same template as GetById. The two actions can only coexist if
        /// they carry different HTTP verb attributes. Two actions with the same verb and the same
        /// template make matching requests fail with an ambiguous-match error.
        /// </summary>
        public const string Delete = "{id:long}";
    }

    public static class AccountCodeSettings
    {
        /// <summary>
        /// Save is declared before Base here. The order of const declarations has no effect on
        /// their values or on how routes are combined.
        /// </summary>
        public const string Save = "save";
        public const string Base = "api/accountcodesettings";
        public const string GetList = "list";
        public const string GetById = "{id:long}";
        /// <summary>
        /// In this group the toggle segment is toggleactive, not toggle as in the groups above.
        /// Literals must match exactly, apart from case, so client code should take the path from
        /// this group's own constant.
        /// </summary>
        public const string Toggle = "{id:long}/toggleactive";
        public const string Delete = "{id:long}";
    }

    public static class ActivityBooking
    {
        public const string Base        = "api/activitybookings";
        /// <summary>
        /// transactionId is constrained to long. A non-numeric segment such as
        /// "api/activitybookings/abc" matches neither GetDetail nor PostAction.
        /// </summary>
        public const string GetDetail   = "{transactionId:long}";
        /// <summary>
        /// {actionName} has no constraint, so any single segment after actions/ is captured as
        /// text. "api/activitybookings/981/actions/cancel" gives transactionId 981 and actionName
        /// "cancel". Routing does not check which names are allowed; the action decides that.
        /// </summary>
        public const string PostAction  = "{transactionId:long}/actions/{actionName}";
    }

    /// <summary>
    /// These are full paths that already begin with api/, and one group spans several collections.
    /// None of them starts with a slash or tilde, so ASP.NET Core would still join them to any
    /// class-level Route on the controller. Used under such a controller, they would be served
    /// beneath a second prefix.
    /// </summary>
    public static class ActivityMasters
    {
        // Features
        public const string ListFeatures   = "api/activityfeatures/list";
        /// <summary>
        /// The save path is the bare collection with no id segment, so the URL cannot show whether
        /// a save creates or updates a feature. Any id has to travel in the request itself.
        /// </summary>
        public const string SaveFeature    = "api/activityfeatures";
        public const string ToggleFeature  = "api/activityfeatures/{id:long}/toggleactive";
        /// <summary>
        /// Delete and Toggle both start from the same {id:long}, but Toggle adds the literal
        /// toggleactive. The two templates differ in segment count, so they never compete, even
        /// under the same verb.
        /// </summary>
        public const string DeleteFeature  = "api/activityfeatures/{id:long}";
        // Age Ranges
        public const string ListAgeRanges  = "api/activityageranges/list";
        /// <summary>
        /// Age ranges get only a list path and a save path in this group. No template here takes an
        /// age-range id.
        /// </summary>
        public const string SaveAgeRange   = "api/activityageranges";
        // Tour Categories
        public const string ListTourCategories    = "api/tourcategories/list";
        /// <summary>
        /// The same shape repeats for every collection in this group: list, save on the bare
        /// collection, then toggleactive and delete keyed by a long id. Only the collection segment
        /// changes.
        /// </summary>
        public const string SaveTourCategory      = "api/tourcategories";
        public const string ToggleTourCategory    = "api/tourcategories/{id:long}/toggleactive";
        public const string DeleteTourCategory    = "api/tourcategories/{id:long}";
        // Tour Types
        public const string ListTourTypes  = "api/tourtypes/list";
        public const string SaveTourType   = "api/tourtypes";
        public const string ToggleTourType = "api/tourtypes/{id:long}/toggleactive";
        public const string DeleteTourType = "api/tourtypes/{id:long}";
        // Tour Themes
        public const string ListTourThemes   = "api/tourthemes/list";
        public const string SaveTourTheme    = "api/tourthemes";
        public const string ToggleTourTheme  = "api/tourthemes/{id:long}/toggleactive";
        public const string DeleteTourTheme  = "api/tourthemes/{id:long}";
        // Tour Cities
        public const string ListTourCities   = "api/tourcities/list";
        public const string SaveTourCity     = "api/tourcities";
        public const string ToggleTourCity   = "api/tourcities/{id:long}/toggleactive";
        public const string DeleteTourCity   = "api/tourcities/{id:long}";
        // Tour Regions
        public const string ListTourRegions  = "api/tourregions/list";
        public const string SaveTourRegion   = "api/tourregions";
        public const string ToggleTourRegion = "api/tourregions/{id:long}/toggleactive";
        public const string DeleteTourRegion = "api/tourregions/{id:long}";
        // Theme Categories
        public const string ListThemeCategories   = "api/themecategories/list";
        public const string SaveThemeCategory     = "api/themecategories";
        public const string ToggleThemeCategory   = "api/themecategories/{id:long}/toggleactive";
        public const string DeleteThemeCategory   = "api/themecategories/{id:long}";
    }

    /// <summary>
    /// Groups the sub-resources of one inventory activity under the api/inventoryactivities root
    /// that InventoryActivity also uses. The list paths take the parent activityId from the URL.
    /// Save, toggle and delete paths instead address a child record by its own id, placed after a
    /// literal sub-segment such as prices or images.
    /// </summary>
    public static class ActivityTabs
    {
        // Additional Info
        public const string ListAddInfo    = "api/inventoryactivities/{activityId:long}/additionalinfo";
        /// <summary>
        /// "api/inventoryactivities/additionalinfo" does not collide with InventoryActivity's
        /// "{id:long}" under the same root. The literal additionalinfo fails the long constraint,
        /// so only this template matches that path.
        /// </summary>
        public const string SaveAddInfo     = "api/inventoryactivities/additionalinfo";
        public const string ToggleAddInfo   = "api/inventoryactivities/additionalinfo/{id:long}/toggleactive";
        /// <summary>
        /// DeleteAddInfo and InventoryActivity.Toggle both have two segments after the root, but
        /// the literal sits in a different position. So "additionalinfo/15" and "15/toggleactive"
        /// reach different actions.
        /// </summary>
        public const string DeleteAddInfo   = "api/inventoryactivities/additionalinfo/{id:long}";
        // Prices
        public const string ListPrices      = "api/inventoryactivities/{activityId:long}/prices";
        /// <summary>
        /// SavePrice is "api/inventoryactivities/prices", while the matching list path puts the
        /// activity id before prices. A save therefore takes its parent activity from the request,
        /// not from the URL.
        /// </summary>
        public const string SavePrice       = "api/inventoryactivities/prices";
        public const string TogglePrice     = "api/inventoryactivities/prices/{id:long}/toggleactive";
        public const string DeletePrice     = "api/inventoryactivities/prices/{id:long}";
        // Cancellation
        public const string ListCancellation    = "api/inventoryactivities/{activityId:long}/cancellation";
        public const string SaveCancellation    = "api/inventoryactivities/cancellation";
        public const string ToggleCancellation  = "api/inventoryactivities/cancellation/{id:long}/toggleactive";
        public const string DeleteCancellation  = "api/inventoryactivities/cancellation/{id:long}";
        // Images
        public const string ListImages      = "api/inventoryactivities/{activityId:long}/images";
        public const string SaveImage       = "api/inventoryactivities/images";
        /// <summary>
        /// Images have list, save and delete paths here. The delete path keys on the image's own
        /// id, not on the activity id.
        /// </summary>
        public const string DeleteImage     = "api/inventoryactivities/images/{id:long}";
        // Stop Sales
        public const string ListStopSales   = "api/inventoryactivities/{activityId:long}/stopsales";
        /// <summary>
        /// Stop sales follow the same four-path layout as prices and cancellation, under the
        /// stopsales segment.
        /// </summary>
        public const string SaveStopSales   = "api/inventoryactivities/stopsales";
        public const string ToggleStopSales = "api/inventoryactivities/stopsales/{id:long}/toggleactive";
        public const string DeleteStopSales = "api/inventoryactivities/stopsales/{id:long}";
        // Vehicles
        public const string ListVehicles    = "api/inventoryactivities/{activityId:long}/vehicles";
        /// <summary>
        /// Vehicles complete the set. Every save path in this group is a single literal segment
        /// under the root, so none can be read as an activity id.
        /// </summary>
        public const string SaveVehicle     = "api/inventoryactivities/vehicles";
        public const string ToggleVehicle   = "api/inventoryactivities/vehicles/{id:long}/toggleactive";
        public const string DeleteVehicle   = "api/inventoryactivities/vehicles/{id:long}";
    }

    public static class AddExtras
    {
        /// <summary>
        /// Get and Delete do not share a template in this group, because Delete adds /delete.
        /// "api/addextras/7/delete" reaches only Delete, whatever verbs the two actions use.
        /// </summary>
        public const string Base    = "api/addextras";
        public const string List    = "list";
        public const string Get     = "{id:long}";
        public const string Save    = "save";
        public const string Delete  = "{id:long}/delete";
    }

    public static class AdditionalServiceMarkup
    {
        /// <summary>
        /// Same layout as AccountCodeSettings: Delete shares the {id:long} template with GetById,
        /// and only the HTTP verb separates them.
        /// </summary>
        public const string Save = "save";
        public const string Base = "api/additionalservicemarkup";
        public const string GetList = "list";
        public const string GetById = "{id:long}";
        public const string Toggle = "{id:long}/toggleactive";
        public const string Delete = "{id:long}";
    }

    public static class AdminLoginImage
    {
        /// <summary>
        /// One Base serves two collections, images and deals, each with list, save and delete paths
        /// that start with the collection name. Image 3 is deleted through
        /// "api/cms/adminloginimage/images/3", and deal 3 through "deals/3".
        /// </summary>
        public const string Base        = "api/cms/adminloginimage";
        public const string ListImages  = "images/list";
        public const string SaveImage   = "images";
        public const string DeleteImage = "images/{id:long}";
        public const string ListDeals   = "deals/list";
        public const string SaveDeal    = "deals";
        public const string DeleteDeal  = "deals/{id:long}";
    }

    public static class Advertisements
    {
        public const string Base    = "api/offers/advertisements";
        public const string List    = "list";
        /// <summary>
        /// Ids here use :int, which accepts only values that fit a 32-bit signed integer.
        /// "api/offers/advertisements/3000000000" is out of that range and matches neither GetById
        /// nor Delete.
        /// </summary>
        public const string GetById = "{id:int}";
        public const string Save    = "save";
        public const string Delete  = "{id:int}";
    }

    public static class WelrivikCity
    {
        public const string Save = "save";
        public const string Base = "api/welrivikcity";
        public const string List = "list";
        public const string GetById = "{id:long}";
        public const string Toggle = "{id:long}/toggleactive";
        public const string Delete = "{id:long}";
        /// <summary>
        /// AirportsByCity has no city segment, so any city value the action reads cannot come from
        /// the route. It has to reach the action another way, such as the query string.
        /// </summary>
        public const string AirportsByCity = "airportsbycity";
    }

    public static class WelrivikPackageEnquiries
    {
        public const string Base           = "api/cms/welrivikpackageenquiries";
        public const string List           = "list";
        /// <summary>
        /// Itinerary and Approve are two-segment paths under the same {id:long}. They never overlap
        /// with Delete, which is the bare id alone.
        /// </summary>
        public const string Itinerary      = "{id:long}/itinerary";
        public const string Approve        = "{id:long}/approve";
        public const string Delete         = "{id:long}";
    }

    public static class AfterSalesPaymentSettings
    {
        public const string Base   = "api/aftersalespaymentsettings";
        public const string List   = "list";
        public const string ById   = "{id:long}";
        public const string Save   = "save";
        public const string Delete = "{id:long}/delete";
    }

    public static class Agencies
    {
        public const string Save    = "save";
        public const string Base    = "api/agencies";
        public const string Lookups = "lookups";
        public const string List    = "list";
        /// <summary>
        /// Agency ids use :int throughout this group, so GetById, Toggle and both logo uploads
        /// accept only 32-bit values.
        /// </summary>
        public const string GetById = "{id:int}";
        public const string Toggle  = "{id:int}/toggleactive";
        /// <summary>
        /// BranchesForCompany starts with the literal branches and carries its own companyId.
        /// "api/agencies/branches/4" passes companyId 4 and cannot be taken for GetById, which has
        /// only one segment.
        /// </summary>
        public const string BranchesForCompany = "branches/{companyId:int}";
        public const string AllHaps = "haps";
        public const string AllPaymentGateways = "paymentgateways";
        /// <summary>
        /// Both logo uploads key on the same agency id and differ only in the last literal, logo or
        /// invoicelogo. An upload to "api/agencies/12/invoicelogo" reaches UploadInvoiceLogo with
        /// id 12.
        /// </summary>
        public const string UploadAgencyLogo    = "{id:int}/logo";
        public const string UploadInvoiceLogo   = "{id:int}/invoicelogo";
    }

    public static class AgencyTopup
    {
        public const string Base   = "api/paymentmanagement/agencytopup";
        public const string Save   = "save";
        public const string List   = "list";
        public const string ById   = "{id:long}";
        /// <summary>
        /// Approve has no id segment, so the URL does not select a record. Whatever it acts on must
        /// be sent in the request.
        /// </summary>
        public const string Approve = "approve";
    }

    public static class AirlineManagement
    {
        public const string Base    = "api/airlinemanagement";
        public const string List    = "list";
        /// <summary>
        /// {code} has no constraint, so any non-empty single segment is taken as the code. The
        /// bycode prefix keeps lookups entirely apart from the list and save literals.
        /// </summary>
        public const string GetByCode = "bycode/{code}";
        public const string Save    = "save";
        /// <summary>
        /// Delete puts the unconstrained code first and the literal delete second, so
        /// "api/airlinemanagement/XY/delete" reaches this action with code "XY".
        /// </summary>
        public const string Delete  = "{code}/delete";
    }

    public static class AirportManagement
    {
        public const string Base          = "api/airportmanagement";
        public const string List          = "list";
        public const string GetById       = "{id:long}";
        public const string Save          = "save";
        public const string Delete        = "{id:long}/delete";
        /// <summary>
        /// UpdateElastic is a plain literal with no id. Nothing in its route narrows it to one
        /// airport, and it cannot be read as GetById because the text fails the long constraint.
        /// </summary>
        public const string UpdateElastic = "updateelastic";
    }

    public static class AndroidOffers
    {
        public const string Base    = "api/offers/androidoffers";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class ApiBalanceCheck
    {
        public const string Base   = "api/apibalancecheck";
        /// <summary>
        /// Apis and Check are the only two paths and neither carries a value. Any choice of API for
        /// Check has to come from the request body or query.
        /// </summary>
        public const string Apis   = "apis";
        public const string Check  = "check";
    }

    public static class ApiManagement
    {
        public const string Base       = "api/apimanagement";
        public const string List       = "list";
        /// <summary>
        /// Records here are keyed by hapId, not id. The action parameter must be named hapId for
        /// this route value to bind.
        /// </summary>
        public const string GetByHapId = "{hapId:int}";
        public const string Save       = "save";
        public const string Toggle     = "{hapId:int}/toggle";
    }

    public static class ApplicationDownloadManagement
    {
        /// <summary>
        /// Two parallel sets, loyalty and discount, share one Base and mirror each other segment
        /// for segment. The first segment picks the set, so "loyalty/5/toggle" and
        /// "discount/5/toggle" reach different actions with the same id 5.
        /// </summary>
        public const string Base             = "api/applicationdownloadmanagement";
        public const string LoyaltyList      = "loyalty/list";
        public const string LoyaltyById      = "loyalty/{id:long}";
        public const string SaveLoyalty      = "loyalty";
        public const string DeleteLoyalty    = "loyalty/{id:long}/delete";
        public const string ToggleLoyalty    = "loyalty/{id:long}/toggle";
        public const string DiscountList     = "discount/list";
        public const string DiscountById     = "discount/{id:long}";
        public const string SaveDiscount     = "discount";
        public const string DeleteDiscount   = "discount/{id:long}/delete";
        public const string ToggleDiscount   = "discount/{id:long}/toggle";
    }

    public static class Auth
    {
        /// <summary>
        /// Login, logout and me are fixed literals under api/auth. None of them takes a value from
        /// the path.
        /// </summary>
        public const string Base   = "api/auth";
        public const string Login  = "login";
        public const string Logout = "logout";
        public const string Me     = "me";
    }

    public static class B2BDashboardNotification
    {
        public const string Base   = "api/cms/b2bdashboardnotification";
        public const string List   = "list";
        public const string GetById = "{id:long}";
        public const string Save   = "save";
        public const string Toggle = "{id:long}/toggle";
        public const string Delete = "{id:long}";
    }

    public static class BlankBooking
    {
        public const string Base       = "api/cms/blankbooking";
        /// <summary>
        /// Properties is a literal under the cms blankbooking prefix. It is the only path in this
        /// group that carries a segment of its own.
        /// </summary>
        public const string Properties = "properties";
        public const string Create     = "";
    }

    public static class Blog
    {
        public const string Base    = "api/cms/blog";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class BookingStatusManagement
    {
        public const string Base = "api/bookingstatusmanagement";
        public const string List = "list";
        /// <summary>
        /// Edit and Save are both bare literals with no id, so the URL does not pick which record
        /// is edited or saved.
        /// </summary>
        public const string Edit = "edit";
        public const string Save = "save";
    }

    public static class BranchUnit
    {
        public const string Save    = "save";
        public const string Base    = "api/branchunits";
        public const string Lookups = "lookups";
        /// <summary>
        /// Here the list path is exposed as GetAll instead of List. The constant names differ
        /// between groups, but the segment is still list.
        /// </summary>
        public const string GetAll  = "list";
        public const string Get     = "{id:long}";
        public const string Toggle  = "{id:long}/toggleactive";
        public const string Delete  = "{id:long}";
    }

    public static class Branches
    {
        public const string Save    = "save";
        public const string Base    = "api/branches";
        public const string Lookups = "lookups";
        /// <summary>
        /// BranchUnits takes a companyId constrained to int, so "api/branches/branchunits/4" passes
        /// companyId 4. The literal branchunits cannot be read as Get because it fails the int
        /// constraint.
        /// </summary>
        public const string BranchUnits = "branchunits/{companyId:int}";
        public const string GetAll  = "list";
        public const string Get     = "{id:int}";
        /// <summary>
        /// UploadCertificate and Toggle both follow the branch id and differ only in their last
        /// literal.
        /// </summary>
        public const string UploadCertificate = "{id:int}/uploadcertificate";
        public const string Toggle  = "{id:int}/toggleactive";
    }

    public static class BusBooking
    {
        public const string Base = "api/busbookings";
        /// <summary>
        /// Only a list path is defined here, so no route in this group addresses a single bus
        /// booking. The same holds for the car, cart, money exchange, moto rental and sports
        /// booking groups.
        /// </summary>
        public const string List = "list";
    }

    public static class BusStop
    {
        public const string Save    = "save";
        public const string Base    = "api/busstops";
        public const string Lookups = "lookups";
        public const string GetList = "list";
        public const string GetById = "{id:long}";
        public const string Toggle  = "{id:long}/toggleactive";
        public const string Delete  = "{id:long}";
    }

    public static class CacheManagement
    {
        public const string Base     = "api/cachemanagement";
        public const string List     = "list";
        public const string ById     = "{id:long}";
        public const string Save     = "save";
        public const string Toggle   = "{id:long}/toggle";
        /// <summary>
        /// ClearAll is a literal and cannot be mistaken for ById: clearall fails the long
        /// constraint on the id segment.
        /// </summary>
        public const string ClearAll = "clearall";
    }

    public static class CancellationPolicy
    {
        /// <summary>
        /// This group sits under the api/admin prefix rather than directly under api/.
        /// </summary>
        public const string Base    = "api/admin/cancellationpolicy";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
    }

    public static class CarBooking
    {
        public const string Base = "api/carbookings";
        public const string List = "list";
    }

    public static class CartBooking
    {
        public const string Base = "api/cartbookings";
        public const string List = "list";
    }

    public static class CashOnDeliverySettings
    {
        /// <summary>
        /// Several collections share one Base and are told apart by their first segment: airlines,
        /// timeslots, servicecharges, cities and areas.
        /// </summary>
        public const string Base            = "api/cashondeliverysettings";
        public const string AirlineList     = "airlines/list";
        /// <summary>
        /// SupplierOptions adds suppliers under airlines, and SaveAirlines is the bare airlines
        /// segment. The two differ in segment count, so they never compete.
        /// </summary>
        public const string SupplierOptions = "airlines/suppliers";
        public const string SaveAirlines    = "airlines";
        public const string TimeSlots       = "timeslots/list";
        public const string TimeSlot        = "timeslots/{id:long}";
        public const string SaveTimeSlot    = "timeslots";
        public const string DeleteTimeSlot  = "timeslots/{id:long}/delete";
        public const string ServiceCharges  = "servicecharges/list";
        public const string ServiceCharge   = "servicecharges/{id:int}";
        public const string SaveServiceCharge   = "servicecharges";
        public const string DeleteServiceCharge = "servicecharges/{id:long}/delete";
        public const string Cities          = "cities";
        /// <summary>
        /// Areas takes a city id from the path, so an area list can be requested for a city id
        /// returned by the Cities path. The :int constraint stops non-numeric ids from matching.
        /// </summary>
        public const string Areas           = "areas/{cityId:int}";
    }

    public static class ChatSettings
    {
        public const string Base = "api/admin/chatsettings";
        public const string Get  = "";
        public const string Save = "save";
    }

    public static class CmsAdmin
    {
        public const string Base    = "api/cms/cmsadmin";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        /// <summary>
        /// Same list, get, save, toggle and delete layout as the other cms groups. Delete and
        /// GetById share "{id:long}" and are separated only by verb.
        /// </summary>
        public const string Delete  = "{id:long}";
    }

    public static class Configuration
    {
        public const string Base        = "api/configuration";
        /// <summary>
        /// Two collections, types and settings, share this Base. Each keeps its own int-keyed paths
        /// under its first segment.
        /// </summary>
        public const string ListTypes   = "types/list";
        public const string GetType     = "types/{id:int}";
        public const string SaveType    = "types";
        public const string ToggleType  = "types/{id:int}/toggle";
        public const string ListSettings  = "settings/list";
        public const string GetSetting    = "settings/{id:int}";
        public const string SaveSettings  = "settings";
        /// <summary>
        /// DeleteSettings has no id segment, so the URL does not name the settings to delete.
        /// "settings/delete" never matches GetSetting, because delete fails the int constraint.
        /// </summary>
        public const string DeleteSettings = "settings/delete";
    }

    public static class ConvenienceFeeSettings
    {
        public const string Base    = "api/conveniencefeesettings";
        public const string List    = "list";
        public const string GetById = "{id:int}";
        public const string Save    = "save";
        /// <summary>
        /// Disable and Delete are separate two-segment paths under the same id. Each reaches a
        /// different action even when both use the same verb.
        /// </summary>
        public const string Disable = "{id:int}/disable";
        public const string Delete  = "{id:int}/delete";
    }

    public static class CorporateUsers
    {
        public const string Base = "api/admin/corporateusers";
        public const string List = "list";
        public const string ListCorporates = "corporates";
        /// <summary>
        /// ListCorporates is the bare corporates segment and SaveCorporate adds save beneath it, so
        /// the two differ by segment count.
        /// </summary>
        public const string SaveCorporate = "corporates/save";
        public const string ToggleUser = "{id:int}/toggle";
    }

    public static class CouponCodeGeneration
    {
        public const string Base    = "api/couponcodegeneration";
        public const string List    = "list";
        /// <summary>
        /// Generate and Exists are literals with no id, so neither selects a coupon header from the
        /// URL. Exists cannot collide with GetById, because exists fails the long constraint.
        /// </summary>
        public const string Generate = "generate";
        /// <summary>
        /// The route parameter is couponHeaderId. Actions behind GetById, Disable and Delete must
        /// use that exact parameter name to receive the value.
        /// </summary>
        public const string GetById = "{couponHeaderId:long}";
        public const string Exists  = "exists";
        public const string Save    = "save";
        public const string Disable = "{couponHeaderId:long}/disable";
        public const string Delete  = "{couponHeaderId:long}/delete";
    }

    public static class CreditCardTimeDuration
    {
        public const string Base           = "api/creditcardtimeduration";
        public const string PaymentGateways = "paymentgateways";
        public const string Durations      = "durations/list";
        public const string NonRefundable  = "nonrefundable/list";
        /// <summary>
        /// ByPg is a lone int parameter directly under this Base. The paymentgateways literal fails
        /// the int constraint and also ranks above a parameter, so only numeric ids reach ByPg:
        /// "api/creditcardtimeduration/3" gives paymentGatewayId 3.
        /// </summary>
        public const string ByPg           = "{paymentGatewayId:int}";
        public const string SaveDuration   = "durations";
        public const string SaveNonRefundable = "nonrefundable";
    }

    public static class CreditDeposit
    {
        public const string Base = "api/admin/creditdeposit";
        /// <summary>
        /// Save is the only path in this group.
        /// </summary>
        public const string Save = "save";
    }

    public static class Currency
    {
        public const string Save    = "save";
        public const string Base    = "api/currency";
        public const string Lookups = "lookups";
        public const string GetRates = "rates";
        public const string GetAll  = "list";
        public const string GetById = "{id:int}";
        /// <summary>
        /// The toggle segment here is toggledisplay. Clients must use this exact literal; toggle or
        /// toggleactive will not match.
        /// </summary>
        public const string Toggle  = "{id:int}/toggledisplay";
    }

    public static class CustomerFeedbackSettings
    {
        public const string Base   = "api/customerfeedbacksettings";
        public const string List   = "list";
        public const string Save   = "save";
        /// <summary>
        /// No get-by-id path is defined here. Delete adds /delete to the id, so it has a template
        /// of its own.
        /// </summary>
        public const string Delete = "{id:long}/delete";
    }

    public static class CustomerReviews
    {
        public const string Base    = "api/cms/customerreviews";
        public const string List    = "list";
        public const string Delete  = "{id:int}";
    }

    public static class DMCSupplierConfiguration
    {
        public const string Base    = "api/dmcsupplierconfiguration";
        public const string List    = "list";
        public const string GetById = "{id:int}";
        public const string Save    = "save";
        public const string Delete  = "{id:int}/delete";
    }

    public static class Dashboard
    {
        public const string Base               = "api/dashboard";
        public const string Summary            = "summary";
        public const string TransactionCounts  = "transactioncounts";
        /// <summary>
        /// SearchBookings and ListByStatus share the bookings prefix and differ in the second
        /// literal. Neither takes values from the path.
        /// </summary>
        public const string SearchBookings     = "bookings/search";
        public const string ListByStatus       = "bookings/bystatus";
    }

    public static class DealManagement
    {
        public const string Save    = "save";
        public const string Base    = "api/dealmanagement";
        public const string GetList = "list";
        public const string GetById = "{id:long}";
        public const string Toggle  = "{id:long}/toggleactive";
        public const string Delete  = "{id:long}";
    }

    public static class DestinationMarkup
    {
        public const string Save    = "save";
        public const string Base    = "api/destinationmarkup";
        public const string Lookups = "lookups";
        /// <summary>
        /// Three lookup paths each take a parent id from the URL. ApisForTransactionType and
        /// CriteriaForProperty both use transactionTypeId but start with different literals, so
        /// "apis/2" and "criteria/2" reach different actions.
        /// </summary>
        public const string AgenciesForBranch   = "agencies/{iataBranchId:int}";
        public const string ApisForTransactionType = "apis/{transactionTypeId:int}";
        public const string CriteriaForProperty = "criteria/{transactionTypeId:int}";
        public const string GetList = "list";
        public const string GetById = "{id:int}";
        public const string Toggle  = "{id:int}/toggleactive";
        public const string Delete  = "{id:int}";
    }

    public static class DestinationWiseDiscount
    {
        public const string Save    = "save";
        /// <summary>
        /// Base is api/destinationdiscount, which does not repeat the group's name. Build URLs from
        /// this constant, not from the class name.
        /// </summary>
        public const string Base    = "api/destinationdiscount";
        public const string GetList = "list";
        public const string GetById = "{id:int}";
        public const string Toggle  = "{id:int}/toggleactive";
        public const string Delete  = "{id:int}";
    }

    public static class Duaa
    {
        public const string Base    = "api/cms/duaa";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Delete  = "{id:long}";
    }

    public static class DynamicDestinationConfiguration
    {
        public const string Base    = "api/dynamicdestinationconfiguration";
        public const string List    = "list";
        public const string GetById = "{id:int}";
        public const string Save    = "save";
        public const string Disable = "{id:long}/disable";
        public const string Delete  = "{id:long}/delete";
    }

    public static class Faq
    {
        public const string Base    = "api/cms/faq";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class FeaturedFlightDeals
    {
        public const string Base    = "api/cms/featuredflightdeals";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        /// <summary>
        /// Regions is a literal at the same depth as GetById. The text regions fails the long
        /// constraint, so it is never read as an id. The same holds in FeaturedHotelDeals.
        /// </summary>
        public const string Regions = "regions";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class FeaturedFlightDealsContent
    {
        public const string Base    = "api/cms/featuredflightdealscontent";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class FeaturedHotelDeals
    {
        public const string Base    = "api/cms/featuredhoteldeals";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Regions = "regions";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class FeaturedSportsDeals
    {
        public const string Base   = "api/cms/featuredsportsdeals";
        public const string List   = "list";
        public const string Toggle = "{id:long}/toggle";
        public const string Delete = "{id:long}";
    }

    public static class FeaturedSportsDealsNew
    {
        public const string Base    = "api/cms/featuredsportsdealsnew";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class Feedback
    {
        public const string Base     = "api/cms/feedback";
        public const string List     = "list";
        public const string Save     = "save";
        public const string Delete   = "{id:int}";
    }

    public static class FlightAfterSales
    {
        /// <summary>
        /// Shares its Base with FlightBooking, so both groups' templates fall into one URL space.
        /// Each after-sales template has a fixed literal where FlightBooking.PostAction has
        /// {actionName}. ASP.NET Core ranks literal segments above parameters, so
        /// "api/flightbookings/55/actions/void" reaches VoidTicket, not PostAction, when both use
        /// the same verb.
        /// </summary>
        public const string Base            = "api/flightbookings";
        public const string CancelBooking   = "{flightBookingId:long}/actions/cancel";
        public const string VoidTicket      = "{flightBookingId:long}/actions/void";
        public const string RetrieveBooking = "{flightBookingId:long}/actions/retrievebooking";
        public const string RefundBooking   = "{flightBookingId:long}/actions/refund";
        public const string RefundOffline   = "{flightBookingId:long}/actions/refundoffline";
        public const string RefundToCustomer = "{flightBookingId:long}/actions/refundtocustomer";
        public const string RefundAmount    = "{flightBookingId:long}/actions/refundamount";
        public const string AmendRequest    = "{flightBookingId:long}/actions/amendrequest";
        public const string SendAmendRequest = "{flightBookingId:long}/actions/sendamendrequest";
        public const string PushToTraacs    = "{flightBookingId:long}/actions/pushtotraacs";
        public const string SplitPnr        = "{flightBookingId:long}/actions/splitpnr";
    }

    public static class FlightBooking
    {
        public const string Base              = "api/flightbookings";
        public const string GetDetail         = "{flightBookingId:long}";
        /// <summary>
        /// GetActions is the bare actions collection, one segment shorter than PostAction, so it
        /// never competes with the templates that name a specific action.
        /// </summary>
        public const string GetActions        = "{flightBookingId:long}/actions";
        public const string PostAction        = "{flightBookingId:long}/actions/{actionName}";
        /// <summary>
        /// PrintTicket and ViewTicket are also fixed names under actions/. Like the after-sales
        /// literals, they win over PostAction's {actionName} for the same verb.
        /// </summary>
        public const string PrintTicket       = "{flightBookingId:long}/actions/printticket";
        public const string ViewTicket        = "{flightBookingId:long}/actions/viewticket";
    }

    public static class FlightCombinationFlowSettings
    {
        public const string Base    = "api/flightcombinationflowsettings";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Disable = "{id:long}/disable";
    }

    public static class FlightHotelCrossSelling
    {
        public const string Base        = "api/offers/flighthotelcrossselling";
        public const string List        = "list";
        public const string GetById     = "{id:int}";
        /// <summary>
        /// HotelSearch is a literal at the id's depth. The text hotelsearch fails the int
        /// constraint, so it never reaches GetById or Delete.
        /// </summary>
        public const string HotelSearch = "hotelsearch";
        public const string Save        = "save";
        public const string Toggle      = "{id:int}/toggle";
        public const string Delete      = "{id:int}";
    }

    public static class FlightOffersAndDeals
    {
        public const string Base    = "api/offers/flightoffersanddeals";
        public const string List    = "list";
        public const string GetById = "{id:int}";
        public const string Save    = "save";
        public const string Delete  = "{id:int}";
    }

    public static class GeneralMarkup
    {
        public const string Save    = "save";
        public const string Base    = "api/generalmarkup";
        public const string GetList = "list";
        public const string GetById = "{id:long}";
        /// <summary>
        /// Standard markup layout: save on a literal, toggleactive under the long id, and Delete
        /// sharing GetById's template, separated by verb.
        /// </summary>
        public const string Toggle  = "{id:long}/toggleactive";
        public const string Delete  = "{id:long}";
    }

    public static class GeneralSettings
    {
        public const string Base = "api/admin/generalsettings";
        public const string Get  = "";
        public const string Save = "save";
    }

    public static class GenerateDirectPayment
    {
        public const string Base     = "api/paymentmanagement/directpayment";
        public const string Generate = "generate";
        public const string List     = "list";
        /// <summary>
        /// Delete is keyed by an int id with a trailing /delete. Generate and List are literals
        /// with no id.
        /// </summary>
        public const string Delete   = "{id:int}/delete";
    }

    public static class TordarexVirtualCard
    {
        public const string Base    = "api/golitevirtualcard";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Disable = "{id:long}/disable";
        public const string Delete  = "{id:long}/delete";
    }

    public static class GroupBookingReport
    {
        /// <summary>
        /// This group sits under an api/bookinghandler prefix, not a bookings root, and offers only
        /// a list path.
        /// </summary>
        public const string Base = "api/bookinghandler/groupbooking";
        public const string List = "list";
    }

    public static class HandToHandFees
    {
        public const string Base    = "api/handtohandfees";
        public const string List    = "list";
        public const string ById    = "{id:int}";
        public const string Save    = "save";
        public const string Toggle  = "{id:int}/toggle";
    }

    public static class HomePageVideo
    {
        public const string Base   = "api/cms/homepagevideo";
        public const string List   = "list";
        public const string Save   = "save";
        public const string Delete = "{id:long}";
    }

    public static class HotelBooking
    {
        public const string Base       = "api/hotelbookings";
        public const string GetDetail  = "{hotelBookingId:long}";
        /// <summary>
        /// Same detail-plus-action shape as the activity, insurance, train and transfer groups, but
        /// the parameter is named hotelBookingId. The action's parameter name must match it.
        /// </summary>
        public const string PostAction = "{hotelBookingId:long}/actions/{actionName}";
    }

    public static class HotelCancellationPolicyMarkup
    {
        public const string Save    = "save";
        public const string Base    = "api/hotelcancellationpolicymarkup";
        public const string GetList = "list";
        public const string GetById = "{id:long}";
        public const string Toggle  = "{id:long}/toggleactive";
        public const string Delete  = "{id:long}";
    }

    public static class HotelChain
    {
        public const string Save    = "save";
        public const string Base    = "api/hotelchains";
        public const string GetList = "list";
        public const string GetById = "{id:long}";
        public const string Toggle  = "{id:long}/toggleactive";
        public const string Delete  = "{id:long}";
    }

    public static class HotelCityRanking
    {
        /// <summary>
        /// Base is api/sethotelcityranking. Reset adds a literal after the long id, so it stays
        /// separate from GetById.
        /// </summary>
        public const string Base    = "api/sethotelcityranking";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Reset   = "{id:long}/reset";
    }

    /// <summary>
    /// Like ActivityMasters, these are full paths with no Base. Every id here uses :int, so a
    /// facility, amenity, board type or tag id above 2147483647 matches none of the toggle or
    /// delete templates.
    /// </summary>
    public static class HotelMasters
    {
        // Hotel Facilities
        public const string ListFacilities   = "api/hotelfacilities/list";
        public const string SaveFacility     = "api/hotelfacilities";
        public const string ToggleFacility   = "api/hotelfacilities/{id:int}/toggleactive";
        public const string DeleteFacility   = "api/hotelfacilities/{id:int}";
        // Hotel Amenities
        public const string ListAmenities    = "api/hotelamenities/list";
        public const string SaveAmenity      = "api/hotelamenities";
        public const string ToggleAmenity    = "api/hotelamenities/{id:int}/toggleactive";
        public const string DeleteAmenity    = "api/hotelamenities/{id:int}";
        // Hotel Board Types
        public const string ListBoardTypes   = "api/hotelboardtypes/list";
        public const string SaveBoardType    = "api/hotelboardtypes";
        public const string ToggleBoardType  = "api/hotelboardtypes/{id:int}/toggleactive";
        public const string DeleteBoardType  = "api/hotelboardtypes/{id:int}";
        // Hotel Free Flow Tags
        public const string ListTags         = "api/hotelfreeflowtags/list";
        public const string SaveTag          = "api/hotelfreeflowtags";
        public const string ToggleTag        = "api/hotelfreeflowtags/{id:int}/toggleactive";
        public const string DeleteTag        = "api/hotelfreeflowtags/{id:int}";
    }

    /// <summary>
    /// Unlike ActivityTabs and TransferTabs, these list paths carry no parent hotel id; each list
    /// is a plain /list literal. The parent hotel therefore cannot come from the route. Each tab
    /// has its own top-level collection, such as hotelrooms or hotelseasons.
    /// </summary>
    public static class HotelTabs
    {
        // Rooms
        public const string ListRooms       = "api/hotelrooms/list";
        public const string SaveRoom        = "api/hotelrooms";
        public const string ToggleRoom      = "api/hotelrooms/{id:long}/toggleactive";
        public const string DeleteRoom      = "api/hotelrooms/{id:long}";
        // Images
        public const string ListImages      = "api/hotelimages/list";
        public const string SaveImage       = "api/hotelimages";
        public const string ToggleImage     = "api/hotelimages/{id:long}/toggleactive";
        public const string DeleteImage     = "api/hotelimages/{id:long}";
        // Seasons
        public const string ListSeasons     = "api/hotelseasons/list";
        public const string SaveSeason      = "api/hotelseasons";
        public const string ToggleSeason    = "api/hotelseasons/{id:long}/toggleactive";
        public const string DeleteSeason    = "api/hotelseasons/{id:long}";
        // Cancellation
        public const string ListCancellations   = "api/hotelcancellations/list";
        public const string SaveCancellation    = "api/hotelcancellations";
        public const string ToggleCancellation  = "api/hotelcancellations/{id:long}/toggleactive";
        public const string DeleteCancellation  = "api/hotelcancellations/{id:long}";
        // Meal Plans
        public const string ListMealPlans    = "api/hotelmealplans/list";
        public const string SaveMealPlan     = "api/hotelmealplans";
        public const string ToggleMealPlan   = "api/hotelmealplans/{id:long}/toggleactive";
        public const string DeleteMealPlan   = "api/hotelmealplans/{id:long}";
        /// <summary>
        /// Unlike the other lists in this group, this path has no /list segment, so it is served at
        /// the bare hotelmealplantypes path.
        /// </summary>
        public const string ListMealPlanTypes = "api/hotelmealplantypes";
        // Sales Stop
        public const string ListSalesStops   = "api/hotelsalesstops/list";
        public const string SaveSalesStop    = "api/hotelsalesstops";
        public const string ToggleSalesStop  = "api/hotelsalesstops/{id:long}/toggleactive";
        public const string DeleteSalesStop  = "api/hotelsalesstops/{id:long}";
        // Pax Age
        public const string ListPaxAge       = "api/hotelpaxageranges/list";
        public const string SavePaxAge       = "api/hotelpaxageranges";
        public const string TogglePaxAge     = "api/hotelpaxageranges/{id:long}/toggleactive";
        public const string DeletePaxAge     = "api/hotelpaxageranges/{id:long}";
        // Offers
        public const string ListOffers       = "api/hoteloffers/list";
        public const string SaveOffer        = "api/hoteloffers";
        public const string ToggleOffer      = "api/hoteloffers/{id:long}/toggleactive";
        public const string DeleteOffer      = "api/hoteloffers/{id:long}";
    }

    public static class ImageSlides
    {
        public const string Base   = "api/cms/imageslides";
        public const string List   = "list";
        public const string Save   = "save";
        public const string Delete = "{id:long}";
    }

    public static class InsuranceBooking
    {
        public const string Base       = "api/insurancebookings";
        public const string GetDetail  = "{transactionId:long}";
        /// <summary>
        /// Same pattern as ActivityBooking: {actionName} captures any single segment after
        /// actions/, and the action decides which names it accepts.
        /// </summary>
        public const string PostAction = "{transactionId:long}/actions/{actionName}";
    }

    public static class InsurancePlanConfig
    {
        public const string Base    = "api/insuranceplanconfiguration";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Delete  = "{id:long}/delete";
    }

    public static class InventoryActivity
    {
        public const string Save     = "save";
        public const string Base     = "api/inventoryactivities";
        public const string Lookups  = "lookups";
        public const string GetList  = "list";
        public const string GetById  = "{id:long}";
        public const string Toggle   = "{id:long}/toggleactive";
        public const string Delete   = "{id:long}";
        /// <summary>
        /// Duplicate is served at "api/inventoryactivities/{id}/duplicate", the same depth as
        /// ActivityTabs list paths such as "{activityId}/prices". The last literal tells them
        /// apart, so "7/duplicate" and "7/prices" reach different actions.
        /// </summary>
        public const string Duplicate = "{id:long}/duplicate";
    }

    public static class InventoryGroupBookingEnquiries
    {
        public const string Base    = "api/enquiries/inventorygroupbooking";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        /// <summary>
        /// History and Approve are id-based sub-paths, while GetById and Delete share the bare id
        /// and depend on different verbs. InventoryPackageEnquiries and VisaEnquiries repeat this
        /// layout.
        /// </summary>
        public const string History = "{id:long}/history";
        public const string Save    = "save";
        public const string Approve = "{id:long}/approve";
        public const string Delete  = "{id:long}";
    }

    public static class InventoryHotel
    {
        public const string Save     = "save";
        public const string Base     = "api/inventoryhotels";
        public const string Lookups  = "lookups";
        public const string GetList  = "list";
        public const string GetById  = "{id:long}";
        public const string Toggle   = "{id:long}/toggleactive";
        public const string Delete   = "{id:long}";
    }

    public static class InventoryPackageEnquiries
    {
        public const string Base    = "api/enquiries/inventorypackage";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string History = "{id:long}/history";
        public const string Save    = "save";
        public const string Approve = "{id:long}/approve";
        public const string Delete  = "{id:long}";
    }

    public static class InventorySupplier
    {
        public const string Save     = "save";
        public const string Base     = "api/inventorysuppliers";
        public const string Lookups  = "lookups";
        public const string GetList  = "list";
        public const string GetById  = "{id:long}";
        public const string Toggle   = "{id:long}/toggleactive";
        public const string Delete   = "{id:long}";
    }

    public static class InventoryTransfer
    {
        public const string Save     = "save";
        public const string Base     = "api/inventorytransfers";
        public const string Lookups  = "lookups";
        public const string GetList  = "list";
        public const string GetById  = "{id:long}";
        public const string Toggle   = "{id:long}/toggleactive";
        public const string Delete   = "{id:long}";
        /// <summary>
        /// Same root as TransferTabs, whose list paths put the parent id, named tId, before a
        /// literal. "5/duplicate" here and "5/routes" there differ only in that last literal.
        /// </summary>
        public const string Duplicate = "{id:long}/duplicate";
    }

    public static class IphoneOffers
    {
        public const string Base    = "api/offers/iphoneoffers";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class KeyManagement
    {
        public const string Base     = "api/keymanagement";
        public const string List     = "list";
        /// <summary>
        /// ByKey and Delete carry no parameter, so the key to fetch or delete is not part of the
        /// URL and has to arrive in the query or the body.
        /// </summary>
        public const string ByKey    = "bykey";
        public const string Save     = "save";
        public const string Delete   = "delete";
    }

    public static class LatestNews
    {
        public const string Base    = "api/cms/latestnews";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class LoyaltyPoints
    {
        public const string Save    = "save";
        public const string Base    = "api/loyaltypoints";
        public const string GetList = "list";
        public const string GetById = "{id:long}";
        /// <summary>
        /// Disable adds /disable to the id, while Delete is the bare id shared with GetById. Delete
        /// and GetById are separated only by verb.
        /// </summary>
        public const string Disable = "{id:long}/disable";
        public const string Delete  = "{id:long}";
    }

    public static class ManualTicketConfiguration
    {
        public const string Base   = "api/admin/manualticketconfiguration";
        public const string List   = "list";
        public const string Save   = "save";
        public const string Delete = "{id:long}";
        /// <summary>
        /// This group has no get-by-id path. Delete and Toggle both key on a long id, but Toggle's
        /// extra segment keeps them apart.
        /// </summary>
        public const string Toggle = "{id:long}/toggle";
    }

    public static class MarketingLinks
    {
        public const string Base   = "api/offers/marketinglinks";
        public const string List   = "list";
        public const string Save   = "save";
        public const string Delete = "{id:long}";
    }

    public static class MetaTags
    {
        public const string Base    = "api/cms/metatags";
        public const string List    = "list";
        public const string GetById = "{id:int}";
        public const string Save    = "save";
        public const string Delete  = "{id:int}";
    }

    public static class MoneyExchangeBooking
    {
        public const string Base = "api/moneyexchangebookings";
        public const string List = "list";
    }

    public static class MotoRentalBooking
    {
        public const string Base = "api/motorentalbookings";
        public const string List = "list";
    }

    public static class NewsRoom
    {
        public const string Base    = "api/cms/newsroom";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class NewsletterSubscribers
    {
        public const string Base  = "api/cms/newslettersubscribers";
        public const string List  = "list";
    }

    public static class OfflineActivityBooking
    {
        public const string Base = "api/offlinebooking/activity";
        public const string List = "list";
        public const string Save = "save";
    }

    public static class OfflineFlightBooking
    {
        public const string Base          = "api/offlinebooking/flight";
        public const string List          = "list";
        public const string Save          = "save";
        /// <summary>
        /// Passengers and itinerary each have a save path beside the main Save, so the parts of an
        /// offline flight booking are posted to separate endpoints. None of these templates carries
        /// a booking id.
        /// </summary>
        public const string SavePassengers = "passengers";
        public const string SaveItinerary  = "itinerary";
    }

    public static class OfflineFlightSeatBlockOut
    {
        public const string Base    = "api/cms/offlineflightseatblockout";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class OfflineHotelBooking
    {
        public const string Base           = "api/offlinebooking/hotel";
        public const string List           = "list";
        public const string Save           = "save";
        public const string SavePassengers = "passengers";
    }

    public static class OfflinePackageBooking
    {
        public const string Base = "api/offlinebooking/package";
        public const string List = "list";
        public const string Save = "save";
    }

    public static class OfflineTransferBooking
    {
        public const string Base           = "api/offlinebooking/transfers";
        public const string List           = "list";
        public const string Save           = "save";
        public const string SavePassengers = "passengers";
        /// <summary>
        /// The offline transfer group adds a moreinfo save path to the same main-save and
        /// passengers layout.
        /// </summary>
        public const string SaveMoreInfo   = "moreinfo";
    }

    public static class PackageAvailabilityCheck
    {
        public const string Base   = "api/packageavailabilitycheck";
        /// <summary>
        /// Packages and Check are both literals without parameters, the same shape as
        /// ApiBalanceCheck.
        /// </summary>
        public const string Packages = "packages";
        public const string Check  = "check";
    }

    public static class PackageCategoryApi
    {
        public const string Save   = "save";
        public const string Base   = "api/packagecategory";
        public const string GetAll = "list";
    }

    public static class PackageCityApi
    {
        public const string Save   = "save";
        public const string Base   = "api/packagecity";
        public const string GetAll = "list";
        /// <summary>
        /// The toggle parameter here is named cityId, not id, and is limited to int. The action
        /// parameter must use that name.
        /// </summary>
        public const string Toggle = "{cityId:int}/toggleactive";
    }

    public static class PackageCountryApi
    {
        public const string Save   = "save";
        public const string Base   = "api/packagecountry";
        public const string GetAll = "list";
        public const string Toggle = "{id:int}/toggleactive";
    }

    public static class PackageGroupMaster
    {
        public const string Save    = "save";
        public const string Base    = "api/packagegroupmaster";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Toggle  = "{id:long}/toggleactive";
        public const string Delete  = "{id:long}";
    }

    public static class PackageManagement
    {
        public const string Save      = "save";
        public const string Base      = "api/packagemanagement";
        /// <summary>
        /// Bootstrap is a literal at the id's depth. The text bootstrap fails the long constraint,
        /// so it never reaches Get or Delete.
        /// </summary>
        public const string Bootstrap = "bootstrap";
        public const string GetAll    = "list";
        public const string Get       = "{id:long}";
        public const string Toggle    = "{id:long}/toggleactive";
        public const string Delete    = "{id:long}";
    }

    public static class PackageStyleApi
    {
        public const string Save   = "save";
        public const string Base   = "api/packagestyle";
        public const string GetAll = "list";
        public const string Toggle = "{id:long}/toggleactive";
        public const string Delete = "{id:long}";
    }

    public static class PackageThemeApi
    {
        public const string Save   = "save";
        public const string Base   = "api/packagetheme";
        public const string GetAll = "list";
        public const string Toggle = "{id:long}/toggleactive";
        public const string Delete = "{id:long}";
    }

    public static class PassiveSegmentRule
    {
        public const string Base   = "api/passivesegmentrule";
        public const string List   = "list";
        public const string GetById = "{id:long}";
        public const string Save   = "save";
        public const string Delete = "{id:long}/delete";
    }

    public static class PayLater
    {
        /// <summary>
        /// Four sub-areas share this Base: settings, credentials, additional and autoticketdays.
        /// Settings and credentials key on int ids.
        /// </summary>
        public const string Base           = "api/paylater";
        public const string SettingsList   = "settings/list";
        public const string SettingsById   = "settings/{id:int}";
        public const string SettingsSave   = "settings";
        public const string SettingsToggle = "settings/{id:int}/toggle";
        public const string SettingsDelete = "settings/{id:int}/delete";
        public const string CredentialsList   = "credentials/list";
        public const string CredentialsSave   = "credentials";
        public const string CredentialsToggle = "credentials/{id:int}/toggle";
        public const string CredentialsDelete = "credentials/{id:int}/delete";
        public const string AdditionalGet   = "additional";
        /// <summary>
        /// AdditionalGet and AdditionalSave differ by a trailing save segment, and autoticketdays
        /// repeats that pattern. Neither pair carries an id.
        /// </summary>
        public const string AdditionalSave  = "additional/save";
        public const string AutoTicketDaysGet = "autoticketdays";
        public const string AutoTicketDaysSave = "autoticketdays/save";
    }

    public static class PaymentCredentials
    {
        public const string Save     = "save";
        public const string Base     = "api/paymentcredentials";
        public const string List     = "list";
        public const string GetById  = "{id:int}";
        public const string GatewayTypes = "gatewaytypes";
        public const string Delete   = "{id:int}/delete";
    }

    public static class PaymentGatewaySettings
    {
        public const string Save     = "save";
        public const string Base     = "api/paymentgatewaysettings";
        public const string Lookups  = "lookups";
        /// <summary>
        /// ApiTypes has the same relative template as ReportsApi.ApiTypes. The two live under
        /// different Base prefixes, so their full paths never clash.
        /// </summary>
        public const string ApiTypes = "apitypes/{transactionTypeId:int}";
        public const string List     = "list";
        public const string GetById  = "{id:int}";
        public const string Delete   = "{id:int}/delete";
    }

    public static class PaymentGateways
    {
        public const string Base          = "api/paymentgateways";
        public const string List          = "list";
        /// <summary>
        /// The two toggles share the int id and differ only in their last literal, toggletopup or
        /// toggledirectpayment.
        /// </summary>
        public const string ToggleTopUp   = "{id:int}/toggletopup";
        public const string ToggleDirectPayment = "{id:int}/toggledirectpayment";
    }

    public static class PendingPayment
    {
        public const string Base   = "api/paymentmanagement/pendingpayment";
        public const string Agencies = "agencies";
        /// <summary>
        /// "transactions/agency/9" has three segments and "transactions/9" has two, so ByAgency and
        /// ByTransaction never compete. The literal agency also fails the int constraint on
        /// transactionId.
        /// </summary>
        public const string ByAgency = "transactions/agency/{agencyId:int}";
        public const string ByTransaction = "transactions/{transactionId:int}";
        public const string Allocate = "allocate";
    }

    public static class Permissions
    {
        public const string Base   = "api/permissions";
        public const string List   = "list";
        public const string Save   = "save";
        /// <summary>
        /// Delete is the bare int id and the only single-segment id path here. It shares no
        /// template with any other action in the group.
        /// </summary>
        public const string Delete = "{id:int}";
        public const string Toggle = "{id:int}/toggle";
    }

    public static class PosManagementAirline
    {
        public const string Base    = "api/posmanagementairline";
        public const string List    = "list";
        public const string GetById = "{id:int}";
        public const string Save    = "save";
        public const string Delete  = "{id:int}/delete";
        /// <summary>
        /// ToggleFeature is a literal with no id, so the URL does not select the record it changes.
        /// PosManagementIp uses the same layout.
        /// </summary>
        public const string ToggleFeature = "togglefeature";
    }

    public static class PosManagementIp
    {
        public const string Base    = "api/posmanagementip";
        public const string List    = "list";
        public const string GetById = "{id:int}";
        public const string Save    = "save";
        public const string Delete  = "{id:int}/delete";
        public const string ToggleFeature = "togglefeature";
    }

    public static class PushNotification
    {
        public const string Base   = "api/pushnotification";
        public const string List   = "list";
        public const string ById   = "{id:long}";
        public const string Save   = "save";
        public const string Toggle = "{id:long}/toggle";
        public const string History = "history";
        /// <summary>
        /// ClearHistory sits one level below History, so the two are separate templates and can
        /// share a verb.
        /// </summary>
        public const string ClearHistory = "history/clear";
    }

    public static class QCCManagement
    {
        public const string Base    = "api/qccmanagement";
        public const string List    = "list";
        public const string GetById = "{id:int}";
        public const string Save    = "save";
        public const string Toggle  = "{id:int}/toggle";
        public const string Delete  = "{id:int}/delete";
    }

    public static class RecommendedHotelSettings
    {
        public const string Base    = "api/recommendedhotelsettings";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Disable = "{id:long}/disable";
        public const string Delete  = "{id:long}/delete";
    }

    public static class RegionApi
    {
        public const string Save   = "save";
        public const string Base   = "api/region";
        public const string GetAll = "list";
        public const string Toggle = "{id:long}/toggleactive";
        public const string Delete = "{id:long}";
    }

    /// <summary>
    /// Each report is a single literal under api/reports, so a new report needs its own literal
    /// here. Only ApiTypes and BranchUnitsForCompany take a value from the path. No report path
    /// takes an id or filter from the URL.
    /// </summary>
    public static class ReportsApi
    {
        public const string Base              = "api/reports";
        public const string Lookups           = "lookups";
        public const string SalesLookups      = "saleslookups";
        public const string ApiTypes          = "apitypes/{transactionTypeId:int}";
        public const string BranchUnitsForCompany = "branchunitsforcompany/{companyId:int}";
        public const string Transaction       = "transaction";
        public const string DailySalesRegister = "dailysalesregister";
        public const string SalesReport       = "salesreport";
        public const string AirlineReport     = "airlinereport";
        public const string TopClientsReport  = "topclientsreport";
        public const string LookToBook        = "looktobook";
        public const string BillingReport     = "billingreport";
        public const string CustomerInvoiceReport  = "customerinvoicereport";
        public const string PaymentGatewayCommissionReport = "pgcommissionreport";
        public const string DailyTransactionReport  = "dailytransactionreport";
        public const string AccountSummaryReport    = "accountsummaryreport";
        public const string CancelRefundReport    = "cancelrefundreport";
        public const string PassengerSalesReport  = "passengersalesreport";
        public const string StaffReport           = "staffreport";
        public const string BookingCountReport    = "bookingcountreport";
        public const string SupplierReport        = "supplierreport";
        public const string ProductivityHotelReport = "productivityhotelreport";
        public const string TopSellingReport      = "topsellingreport";
        public const string TopCustomersReport    = "topcustomersreport";
        public const string TopVendorsReport      = "topvendorsreport";
        public const string GeographicalReport    = "geographicalreport";
        public const string CouponUsageReport     = "couponusagereport";
        public const string RedeemPointReport     = "redeempointreport";
        public const string TargetIncentiveReport = "targetincentivereport";
        public const string LoginReport           = "loginreport";
        public const string LoginLockReport       = "loginlockreport";
        public const string LogReport             = "logreport";
        public const string SearchReport          = "searchreport";
        public const string TrackUrlReport        = "trackurlreport";
        public const string ScheduleChangeReport  = "schedulechangereport";
        public const string SegmentCountReport    = "segmentcountreport";
        public const string CargoReport           = "cargoreport";
        public const string SpaReport             = "spareport";
        public const string OfflineMeetReport     = "offlinemeetreport";
        public const string BaggageInsuranceReport = "baggageinsurancereport";
        public const string EmailReport           = "emailreport";
        public const string WhatsAppStatusReport  = "whatsappstatusreport";
        public const string TraacsReport          = "traacsreport";
        public const string IBMWatsonReport       = "ibmwatsonreport";
        public const string MetaLookToBookReport  = "metalooktobookreport";
        public const string APIQueryTrackReport  = "apiquerytrackreport";
        public const string PackageBookingsReport = "packagebookingsreport";
        public const string InventoryPackageManifestReport = "inventorypackagemanifestreport";
    }

    public static class ResourceKeys
    {
        public const string Save    = "save";
        public const string Base    = "api/resourcekeys";
        public const string Languages = "languages";
        public const string Search  = "search";
        /// <summary>
        /// GetByKey is a bare unconstrained parameter, so any single segment matches it, including
        /// languages or search. ASP.NET Core ranks literals above parameters, so
        /// "api/resourcekeys/search" still reaches Search when both use the same verb. A key
        /// spelled like one of those literals cannot be fetched through this path under that verb.
        /// </summary>
        public const string GetByKey = "{key}";
        public const string Delete  = "{id:int}/delete";
    }

    public static class Roles
    {
        public const string Save    = "save";
        public const string Base    = "api/roles";
        /// <summary>
        /// Companies, Branches, CustomerTypes and Permissions are literal lookups under the roles
        /// Base. Their text fails the int constraint, so they are never read as Get or Delete.
        /// </summary>
        public const string Companies = "companies";
        public const string Branches  = "branches";
        public const string CustomerTypes = "customertypes";
        public const string Permissions   = "permissions";
        public const string GetAll        = "list";
        public const string Get           = "{id:int}";
        public const string ByAgencyType  = "byagencytype/{agencyType:int}";
        /// <summary>
        /// AccessibleByCustomerType and ByAgencyType each put one int parameter after their own
        /// literal, so "byagencytype/2" and "accessiblebycustomertype/2" reach different actions.
        /// </summary>
        public const string AccessibleByCustomerType = "accessiblebycustomertype/{customerTypeId:int}";
        public const string NameAvailable = "nameavailable";
        public const string Delete        = "{id:int}";
        /// <summary>
        /// SaveManagement is "management/save", two segments, so it never competes with the
        /// single-segment Save.
        /// </summary>
        public const string SaveManagement = "management/save";
    }

    public static class SMSManagement
    {
        public const string Base   = "api/smsmanagement";
        public const string List   = "list";
        public const string ById   = "{id:int}";
        public const string Save   = "save";
        public const string Delete = "{id:int}/delete";
    }

    public static class SearchHistoryConfig
    {
        public const string Base   = "api/searchhistoryconfiguration";
        /// <summary>
        /// Get is the literal segment get, so reading the configuration goes to
        /// "api/searchhistoryconfiguration/get".
        /// </summary>
        public const string Get    = "get";
        public const string Save   = "save";
        public const string Delete = "{id:int}/delete";
    }

    public static class SpecialOfferEnquiries
    {
        public const string Base   = "api/offers/specialofferenquiries";
        public const string List   = "list";
        public const string Delete = "{id:long}";
    }

    public static class SpecialOffers
    {
        public const string Base    = "api/offers/specialoffers";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class SpecialOffersWithCouponCode
    {
        public const string Base    = "api/offers/specialofferscouponcode";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        public const string Delete  = "{id:long}";
    }

    public static class SportsBooking
    {
        public const string Base = "api/sportsbookings";
        public const string List = "list";
    }

    public static class StaffMessages
    {
        public const string Base = "api/admin/staffmessages";
        public const string List = "list";
        public const string Send = "";
        public const string Delete = "{id:int}";
        /// <summary>
        /// MarkRead adds /read to the int id. Delete is the bare id and MarkRead is a two-segment
        /// path, so they never overlap.
        /// </summary>
        public const string MarkRead = "{id:int}/read";
    }

    public static class StaticPackageEnquiries
    {
        public const string Base   = "api/enquiries/staticpackage";
        public const string List   = "list";
        public const string Delete = "{id:long}";
    }

    public static class SupplementServices
    {
        public const string Base            = "api/supplementservices";
        /// <summary>
        /// Three collections share this Base: categories, types and masters, each with list, save
        /// and id-based delete paths.
        /// </summary>
        public const string ListCategories  = "categories/list";
        public const string SaveCategory    = "categories";
        public const string DeleteCategory  = "categories/{id:long}/delete";
        public const string ListTypes              = "types/list";
        /// <summary>
        /// ListTypesByCategory is the literal "types/bycategory" with no category id, so the
        /// category has to be passed outside the route.
        /// </summary>
        public const string ListTypesByCategory    = "types/bycategory";
        public const string SaveType        = "types";
        public const string DeleteType      = "types/{id:long}/delete";
        public const string ListMasters     = "masters/list";
        public const string SaveMaster      = "masters";
        public const string DeleteMaster    = "masters/{id:long}/delete";
    }

    public static class SupplierActivation
    {
        public const string Save     = "save";
        public const string Base     = "api/supplieractivation";
        /// <summary>
        /// Channels, Load and Save are all literals without parameters. SupplierConfiguration uses
        /// the same kind of flat layout with channels and mappings.
        /// </summary>
        public const string Channels = "channels";
        public const string Load     = "load";
    }

    public static class SupplierAirPortManagement
    {
        public const string Base    = "api/supplierairportmanagement";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Delete  = "{id:long}/delete";
    }

    public static class SupplierConfiguration
    {
        public const string Base     = "api/supplierconfiguration";
        public const string Channels = "channels";
        public const string Mappings = "mappings";
        public const string Save     = "save";
    }

    public static class SupplierCredentials
    {
        public const string Save      = "save";
        public const string Base      = "api/suppliercredentials";
        /// <summary>
        /// Keys takes apiId from the path, while GetByHapId and ToggleActive take hapId. Each
        /// action must name its parameter to match its own template.
        /// </summary>
        public const string Keys      = "keys/{apiId:int}";
        public const string Pccs      = "pccs";
        public const string List      = "list";
        public const string GetByHapId = "{hapId:int}";
        public const string ToggleActive = "{hapId:int}/toggleactive";
    }

    public static class SupplierFeatures
    {
        public const string Base    = "api/supplierfeatures";
        public const string List    = "list";
        public const string GetById = "{id:int}";
        public const string Save    = "save";
    }

    public static class SupplierMarkup
    {
        public const string Save    = "save";
        public const string Base    = "api/suppliermarkup";
        public const string GetList = "list";
        /// <summary>
        /// GetById, Toggle and Delete are plain literals with no id, unlike the other markup
        /// groups. "api/suppliermarkup/byid" carries no record key in the path, so the key must
        /// come with the request.
        /// </summary>
        public const string GetById = "byid";
        public const string Toggle  = "toggleactive";
        public const string Delete  = "delete";
    }

    public static class TargetIncentives
    {
        public const string Base   = "api/admin/targetincentives";
        public const string List   = "list";
        public const string ByUser = "byuser";
        /// <summary>
        /// Edit takes keyId constrained to int after the literal edit, so "edit/3" gives keyId 3.
        /// ByUser carries no user value in the path.
        /// </summary>
        public const string Edit   = "edit/{keyId:int}";
        public const string Save   = "save";
    }

    public static class TaxConfiguration
    {
        public const string Save    = "save";
        public const string Base    = "api/taxconfiguration";
        public const string GetList = "list";
        public const string GetById = "{id:int}";
        public const string Toggle  = "{id:int}/toggleactive";
        public const string Delete  = "{id:int}";
    }

    public static class TaxDefinition
    {
        public const string Save    = "save";
        public const string Base    = "api/taxdefinition";
        public const string GetList = "list";
        /// <summary>
        /// GetByType takes an unconstrained taxType, so any segment text, numeric or not, reaches
        /// it after bytype/.
        /// </summary>
        public const string GetByType = "bytype/{taxType}";
        public const string GetById = "{id:long}";
        public const string Delete  = "{id:long}";
    }

    public static class TaxManagementCustomer
    {
        public const string Save    = "save";
        public const string Base    = "api/taxmanagementcustomer";
        /// <summary>
        /// GetList needs a numeric taxType after list. "api/taxmanagementcustomer/list" on its own
        /// matches nothing here, while "list/2" gives taxType 2.
        /// </summary>
        public const string GetList = "list/{taxType:int}";
        public const string GetById = "{id:long}";
        public const string Delete  = "{id:long}";
    }

    public static class TaxRegion
    {
        public const string Save    = "save";
        public const string Base    = "api/taxregion";
        public const string GetList = "list";
        public const string GetById = "{id:int}";
        public const string Toggle  = "{id:int}/toggleactive";
        public const string Delete  = "{id:int}";
    }

    /// <summary>
    /// Categories use int ids and entries use long ids. Each set lives under its own first segment
    /// and has its own toggle and delete paths.
    /// </summary>
    public static class TermsAndConditions
    {
        public const string Base = "api/cms/termsandconditions";
        public const string ListCategories  = "categories/list";
        public const string GetCategoryById = "categories/{id:int}";
        public const string SaveCategory   = "categories";
        public const string ToggleCategory = "categories/{id:int}/toggle";
        public const string DeleteCategory = "categories/{id:int}";
        public const string ListEntries    = "entries/list";
        public const string SaveEntry      = "entries";
        public const string ToggleEntry    = "entries/{id:long}/toggle";
        public const string DeleteEntry    = "entries/{id:long}";
    }

    public static class TourGuideManagement
    {
        public const string Save    = "save";
        public const string Base    = "api/tourguidemanagement";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Toggle  = "{id:long}/toggleactive";
        public const string Delete  = "{id:long}";
    }

    public static class TrackingSettings
    {
        public const string Base     = "api/trackingsettings";
        /// <summary>
        /// Types is a literal lookup at the id's depth. The text types fails the long constraint,
        /// so it never reaches GetById.
        /// </summary>
        public const string Types    = "types";
        public const string List     = "list";
        public const string GetById  = "{id:long}";
        public const string Save     = "save";
        public const string Disable  = "{id:long}/disable";
        public const string Delete   = "{id:long}/delete";
    }

    public static class TrainBooking
    {
        public const string Base       = "api/trainbookings";
        public const string GetDetail  = "{transactionId:long}";
        /// <summary>
        /// Same detail-plus-action shape as the other booking groups, keyed by a long
        /// transactionId.
        /// </summary>
        public const string PostAction = "{transactionId:long}/actions/{actionName}";
    }

    public static class TransferBooking
    {
        public const string Base       = "api/transferbookings";
        public const string GetDetail  = "{transactionId:long}";
        public const string PostAction = "{transactionId:long}/actions/{actionName}";
    }

    /// <summary>
    /// Full paths with no Base, covering five collections under transfers-prefixed roots. Each
    /// collection has list, save, toggleactive and delete, all keyed by long ids.
    /// </summary>
    public static class TransferMasters
    {
        public const string ListCities        = "api/transferscities/list";
        public const string SaveCity          = "api/transferscities";
        public const string ToggleCity        = "api/transferscities/{id:long}/toggleactive";
        public const string DeleteCity        = "api/transferscities/{id:long}";
        public const string ListVehicles      = "api/transfersvehicles/list";
        public const string SaveVehicle       = "api/transfersvehicles";
        public const string ToggleVehicle     = "api/transfersvehicles/{id:long}/toggleactive";
        public const string DeleteVehicle     = "api/transfersvehicles/{id:long}";
        public const string ListVehicleTypes    = "api/transfersvehicletypes/list";
        public const string SaveVehicleType     = "api/transfersvehicletypes";
        public const string ToggleVehicleType   = "api/transfersvehicletypes/{id:long}/toggleactive";
        public const string DeleteVehicleType   = "api/transfersvehicletypes/{id:long}";
        public const string ListServiceTypes    = "api/transfersservicetypes/list";
        public const string SaveServiceType     = "api/transfersservicetypes";
        public const string ToggleServiceType   = "api/transfersservicetypes/{id:long}/toggleactive";
        public const string DeleteServiceType   = "api/transfersservicetypes/{id:long}";
        public const string ListProductTypes    = "api/transfersproducttypes/list";
        public const string SaveProductType     = "api/transfersproducttypes";
        public const string ToggleProductType   = "api/transfersproducttypes/{id:long}/toggleactive";
        public const string DeleteProductType   = "api/transfersproducttypes/{id:long}";
    }

    /// <summary>
    /// Mirrors ActivityTabs for inventory transfers. The list paths take the parent id, named tId,
    /// before the tab literal, and save, toggle and delete address the child record by its own id.
    /// </summary>
    public static class TransferTabs
    {
        // Routes
        public const string ListRoutes   = "api/inventorytransfers/{tId:long}/routes";
        public const string SaveRoute    = "api/inventorytransfers/routes";
        public const string ToggleRoute  = "api/inventorytransfers/routes/{id:long}/toggleactive";
        public const string DeleteRoute  = "api/inventorytransfers/routes/{id:long}";
        // Prices
        public const string ListPrices   = "api/inventorytransfers/{tId:long}/prices";
        public const string SavePrice    = "api/inventorytransfers/prices";
        public const string TogglePrice  = "api/inventorytransfers/prices/{id:long}/toggleactive";
        public const string DeletePrice  = "api/inventorytransfers/prices/{id:long}";
        // Supplements
        public const string ListSupplements  = "api/inventorytransfers/{tId:long}/supplements";
        public const string SaveSupplement   = "api/inventorytransfers/supplements";
        public const string ToggleSupplement = "api/inventorytransfers/supplements/{id:long}/toggleactive";
        public const string DeleteSupplement = "api/inventorytransfers/supplements/{id:long}";
        // Stop Sales
        public const string ListStopSales    = "api/inventorytransfers/{tId:long}/stopsales";
        public const string SaveStopSales    = "api/inventorytransfers/stopsales";
        public const string ToggleStopSales  = "api/inventorytransfers/stopsales/{id:long}/toggleactive";
        public const string DeleteStopSales  = "api/inventorytransfers/stopsales/{id:long}";
        // Cancellation
        public const string ListCancellation    = "api/inventorytransfers/{tId:long}/cancellation";
        public const string SaveCancellation    = "api/inventorytransfers/cancellation";
        public const string ToggleCancellation  = "api/inventorytransfers/cancellation/{id:long}/toggleactive";
        public const string DeleteCancellation  = "api/inventorytransfers/cancellation/{id:long}";
        // Images
        public const string ListImages   = "api/inventorytransfers/{tId:long}/images";
        public const string SaveImage    = "api/inventorytransfers/images";
        public const string DeleteImage  = "api/inventorytransfers/images/{id:long}";
        // Waiting Charges
        public const string ListWaitingCharges    = "api/inventorytransfers/{tId:long}/waitingcharges";
        /// <summary>
        /// SaveWaitingCharge, like every save path in this group, is a literal directly under
        /// api/inventorytransfers. It fails InventoryTransfer's long constraint and so never
        /// reaches its GetById.
        /// </summary>
        public const string SaveWaitingCharge     = "api/inventorytransfers/waitingcharges";
        public const string ToggleWaitingCharge   = "api/inventorytransfers/waitingcharges/{id:long}/toggleactive";
        public const string DeleteWaitingCharge   = "api/inventorytransfers/waitingcharges/{id:long}";
    }

    public static class TransitVisaConfigSettings
    {
        public const string Base    = "api/transitvisaconfigsettings";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Disable = "{id:long}/disable";
        public const string Delete  = "{id:long}/delete";
    }

    public static class TransportCompany
    {
        public const string Save    = "save";
        public const string Base    = "api/transportcompanies";
        public const string GetList = "list";
        public const string GetById = "{id:long}";
        public const string Toggle  = "{id:long}/toggleactive";
        public const string Delete  = "{id:long}";
    }

    public static class TransportManagement
    {
        public const string Save             = "save";
        public const string Base             = "api/transportmanagement";
        public const string Lookups          = "lookups";
        /// <summary>
        /// SuppliersForType takes transportTypeId constrained to int. "suppliers/3" gives the value
        /// 3, and the suppliers literal keeps it apart from GetById.
        /// </summary>
        public const string SuppliersForType = "suppliers/{transportTypeId:int}";
        public const string GetList          = "list";
        public const string GetById          = "{id:long}";
        public const string Toggle           = "{id:long}/toggleactive";
        public const string Delete           = "{id:long}";
    }

    /// <summary>
    /// Like HotelTabs, the list paths here carry no parent id, so the transport record they belong
    /// to cannot come from the route.
    /// </summary>
    public static class TransportTabs
    {
        // Cancellation Policy
        public const string ListCancellations   = "api/transportcancellations/list";
        public const string SaveCancellation    = "api/transportcancellations";
        public const string ToggleCancellation  = "api/transportcancellations/{id:long}/toggleactive";
        public const string DeleteCancellation  = "api/transportcancellations/{id:long}";
        // Modalities
        public const string ListModalities      = "api/transportmodalities/list";
        public const string SaveModality        = "api/transportmodalities";
        public const string ToggleModality      = "api/transportmodalities/{id:long}/toggleactive";
        public const string DeleteModality      = "api/transportmodalities/{id:long}";
        // Stop Sales
        public const string ListStopSales       = "api/transportstopsales/list";
        public const string SaveStopSales       = "api/transportstopsales";
        public const string ToggleStopSales     = "api/transportstopsales/{id:long}/toggleactive";
        public const string DeleteStopSales     = "api/transportstopsales/{id:long}";
        // Ticket Prices
        public const string ListPrices          = "api/transportprices/list";
        public const string SavePrice           = "api/transportprices";
        public const string TogglePrice         = "api/transportprices/{id:long}/toggleactive";
        public const string DeletePrice         = "api/transportprices/{id:long}";
        // Additional Itinerary / Route Service
        public const string ListItineraries     = "api/transportitineraries/list";
        public const string SaveItinerary       = "api/transportitineraries";
        public const string ToggleItinerary     = "api/transportitineraries/{id:long}/toggleactive";
        public const string DeleteItinerary     = "api/transportitineraries/{id:long}";
    }

    public static class UmrahGuide
    {
        public const string Base    = "api/cms/umrahguide";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Save    = "save";
        public const string Delete  = "{id:long}";
    }

    public static class Users
    {
        public const string Save    = "save";
        public const string Base    = "api/users";
        public const string Lookups = "lookups";
        /// <summary>
        /// Each lookup path takes one int id from the URL: branches by companyId, agencies by
        /// iataBranchId, roles by agencyId. The parameter names must match the action parameters
        /// for binding.
        /// </summary>
        public const string Branches = "branches/{companyId:int}";
        public const string Agencies = "agencies/{iataBranchId:int}";
        public const string Roles    = "roles/{agencyId:int}";
        public const string List     = "list";
        /// <summary>
        /// ListB2C is the literal b2c beside the main list path. The two are separate templates of
        /// the same depth.
        /// </summary>
        public const string ListB2C  = "b2c";
        public const string ToggleActive = "{id:int}/toggleactive";
    }

    public static class VisaEnquiries
    {
        public const string Base   = "api/enquiries/visa";
        public const string List   = "list";
        public const string GetById = "{id:long}";
        public const string History = "{id:long}/history";
        public const string Save   = "save";
        public const string Approve = "{id:long}/approve";
        public const string Delete = "{id:long}";
    }

    public static class VisaManagement
    {
        public const string Save    = "save";
        public const string Base    = "api/visamanagement";
        public const string List    = "list";
        public const string GetById = "{id:long}";
        public const string Toggle  = "{id:long}/toggleactive";
        public const string Delete  = "{id:long}";
    }

    public static class WalletDeduction
    {
        public const string Base   = "api/paymentmanagement/walletdeduction";
        public const string Save   = "save";
        /// <summary>
        /// Balance takes agencyId constrained to int. Save is a bare literal with no id.
        /// </summary>
        public const string Balance = "balance/{agencyId:int}";
    }

    public static class WhatsappSettings
    {
        public const string Base    = "api/whatsappsettings";
        public const string List    = "list";
        public const string ById    = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
        /// <summary>
        /// Delete adds /delete to the id, so it does not share a template with ById and is separate
        /// from Toggle by its last literal.
        /// </summary>
        public const string Delete  = "{id:long}/delete";
    }

    public static class XMLOutCommissionSettings
    {
        public const string Base    = "api/xmloutcommissionsettings";
        public const string List    = "list";
        /// <summary>
        /// ById is the only read-by-id path here. Toggle adds /toggle to the same long id, and no
        /// delete path is defined in this group.
        /// </summary>
        public const string ById    = "{id:long}";
        public const string Save    = "save";
        public const string Toggle  = "{id:long}/toggle";
    }
}
