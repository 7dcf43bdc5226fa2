/*
 * Builds GraphQL query text for quote lists, single quotes and address lookup, assembling each
 * query from shared fragments and field lists stored in private string properties. Motor and home
 * lists page by a numeric $skip offset and return totalResults with an activities list. Van,
 * travel, pet and motorbike lists page by cursor, using edges, pageInfo and an optional $after.
 * Every query that spreads a fragment such as ...VanActivity also appends that fragment's
 * definition, and each fragment embeds the Prices field list. The two GetRecent methods combine
 * into one operation only the products whose flag in QuotesNeedsUpdates is false.
 */
namespace ZenvaRen.Api.SDK.MobileBFF.Quotes;

/// <summary>
/// Provides constants and methods for retrieving quotes and quote-related information for various insurance products.
/// </summary>
public static class QuoteRequests
{   
    /// <summary>
    /// Zero value for the $skip variable, which the motor and home list queries declare as a
    /// required Int.
    /// </summary>
    public const int DefaultSkipParameter = 0;

    /// <summary>
    /// Expression-bodied, so the text is rebuilt on every read. In these $$ raw strings, {{name}}
    /// inserts another property while single braces stay literal GraphQL braces. The embedded motor
    /// selection refers to $skip, so this operation must declare it as Int!.
    /// </summary>
    public static string GetMotorQuotes =>
        $$"""
          query motorActivities($skip: Int!) {
              {{MotorQuotesRequest}}
          }
          {{MotorActivity}}
          """;

    /// <summary>
    /// Fetches one motor activity by UUID through the ...MotorActivity spread. GraphQL rejects a
    /// spread whose fragment is not defined in the same document, which is why MotorActivity is
    /// appended after the operation.
    /// </summary>
    public static string GetMotorQuoteById =>
        $$"""
        query motorActivity($activityIdentifier: UUID!) {
            motorActivity(activityIdentifier: $activityIdentifier) {
                        ...MotorActivity
                }
            }
            {{MotorActivity}}
        """;
        
    /// <summary>
    /// Calls vanActivities2 without an after argument, so the operation declares no variables.
    /// </summary>
    public static string GetVanInitialQuotes =>
        $$"""
         query vanActivities2 {
              {{VanInitialQuotesRequest}}
         }
         {{VanActivity}}
         """;
        
    /// <summary>
    /// Writes out the VanInitialQuotesRequest selection inline and adds an after cursor, so a field
    /// change must be made in both places. $after has no !, so callers may omit it or pass null.
    /// </summary>
    public static string GetVanQuotes =>
        $$"""
          query VanActivities2($after: String) {
             vanActivities2(after: $after) {
                totalCount
                edges {
                    cursor
                    node {
                        ...VanActivity
                    }
                }
                pageInfo {
                    {{PageInfo}}
                }
             }
          }
          {{VanActivity}}
          """;
        
    /// <summary>
    /// Home counterpart of GetMotorQuotes: HomeQuotesRequest refers to $skip, so this operation
    /// declares it as required.
    /// </summary>
    public static string GetHomeQuotes =>
        $$"""
         query homeActivities($skip: Int!) {
              {{HomeQuotesRequest}}
         }
         {{HomeActivity}}
         """;
        
    /// <summary>
    /// Fetches one home activity by UUID and appends the HomeActivity fragment that the spread
    /// needs.
    /// </summary>
    public static string GetHomeQuoteById =>
        $$"""
          query homeActivity($activityIdentifier: UUID!) {
              homeActivity(activityIdentifier: $activityIdentifier) {
                  ...HomeActivity
              }
          }
          {{HomeActivity}}
          """;
        
    /// <summary>
    /// Travel list with no cursor argument; GetTravelQuotes is the form that takes $after.
    /// </summary>
    public static string GetTravelInitialQuotes =>
        $$"""
         query travelActivities2 {
              {{TravelInitialQuotesRequest}}
         }
         {{TravelActivity}}
         """;
        
    /// <summary>
    /// Repeats the TravelInitialQuotesRequest selection with after added, so keep the two in step
    /// when fields change.
    /// </summary>
    public static string GetTravelQuotes =>
        $$"""
          query TravelActivities2($after: String) {
             travelActivities2(after: $after) {
                totalCount
                edges {
                    cursor
                    node {
                        ...TravelActivity
                    }
                }
                pageInfo {
                    {{PageInfo}}
                }
             }
          }
          {{TravelActivity}}
          """;
        
    /// <summary>
    /// Pet list with no cursor argument; GetPetQuotes is the form that takes $after.
    /// </summary>
    public static string GetPetInitialQuotes =>
        $$"""
         query petActivities2 {
              {{PetInitialQuotesRequest}}
         }
         {{PetActivity}}
         """;
        
    /// <summary>
    /// Repeats the PetInitialQuotesRequest selection with after added, so keep both in step.
    /// </summary>
    public static string GetPetQuotes =>
        $$"""
          query PetActivities2($after: String) {
             petActivities2(after: $after) {
                totalCount
                edges {
                    cursor
                    node {
                        ...PetActivity
                    }
                }
                pageInfo {
                    {{PageInfo}}
                }
             }
          }
          {{PetActivity}}
          """;
        
    /// <summary>
    /// Motorbike list with no cursor. Unlike van, travel and pet, the root field is
    /// motorbikeActivities, without a 2 suffix.
    /// </summary>
    public static string GetMotorbikeInitialQuotes =>
        $$"""
         query motorbikeActivitiesActivities {
              {{MotorbikeInitialQuotesRequest}}
         }
         {{MotorbikeActivity}}
         """;
        
    /// <summary>
    /// Repeats the MotorbikeInitialQuotesRequest selection with after added, so field changes
    /// belong in both places.
    /// </summary>
    public static string GetMotorbikeQuotes =>
        $$"""
          query MotorbikeActivities($after: String) {
             motorbikeActivities(after: $after) {
                totalCount
                edges {
                    cursor
                    node {
                        ...MotorbikeActivity
                    }
                }
                pageInfo {
                    {{PageInfo}}
                }
             }
          }
          {{MotorbikeActivity}}
          """;
        
    /// <summary>
    /// A plain raw string with no interpolation; the caller must supply $postcode, because it is a
    /// required String.
    /// </summary>
    public static string AddressLookup =>
        """
        query addressLookup($postcode: String!) {
            addressLookup(postcode: $postcode) {
                addressLine1
                addressLine2
                county
                flatNumber
                houseName
                houseNumber
                organisation
                postcode
                preview
                road
                town
                udprn
            }
        }
        """;
        
    /// <summary>
    /// A plain raw string, so $skip stays literal GraphQL text. Any operation that embeds this must
    /// declare $skip: Int!, as GetMotorQuotes and GetRecentVehicleQuotes do. Skip paging returns
    /// totalResults and a flat activities list, not edges.
    /// </summary>
    private static string MotorQuotesRequest =>
        """
        motorActivities(skip: $skip) {
            totalResults
            activities {
                ...MotorActivity
            }
        }
        """;
        
    /// <summary>
    /// The motor quote field list, applied wherever ...MotorActivity appears. Its prices block
    /// inserts the shared Prices list, so a change there reaches this fragment too.
    /// </summary>
    private static string MotorActivity =>
        $$"""
        fragment MotorActivity on MotorActivity {
           activityId
           additionalDrivers
           annualMileage
           annualMileageDisplay
           annualMileageDisplayWithMiles
           coverType
           coverTypeDisplay
           customerActivityGuid
           formattedAdditionalDrivers
           formattedQuoteDate
           formattedStartDate
           formattedVoluntaryExcessDisplay
           hasPrices
           hasThirdPartyNoPricesPartner
           isAutoQuote
           isExpired
           isPending
           isQuickQuote
           isRecentlyExpired
           mainDriver
           make
           markedAsFraud
           model
           policyHolder
           prices {
               {{Prices}}
           }
           product
           quoteDate
           quoteText
           refreshExpiredPricesUrl
           requestingEntityId
           siteId
           startDate
           status
           vehicleReg
           viewAllPricesUrl
           viewDetailsAndEditUrl
           voluntaryExcess
           voluntaryExcessDisplay
        }
        """;
        
    /// <summary>
    /// Van list selection without arguments; GetVanInitialQuotes and GetRecentVehicleQuotes both
    /// use it.
    /// </summary>
    private static string VanInitialQuotesRequest =>
        $$"""
        vanActivities2 {
            totalCount
            edges {
                cursor
                node {
                    ...VanActivity
                }
            }
            pageInfo {
                {{PageInfo}}
            }
        }
        """;
        
    /// <summary>
    /// Van fields. Compared with MotorActivity, this adds formattedVoluntaryExcess, typeOfUse and
    /// typeOfUseDisplay.
    /// </summary>
    private static string VanActivity =>
        $$"""
        fragment VanActivity on VanActivity {
            activityId
            additionalDrivers
            annualMileage
            annualMileageDisplay
            annualMileageDisplayWithMiles
            coverType
            coverTypeDisplay
            customerActivityGuid
            formattedQuoteDate
            formattedStartDate
            formattedVoluntaryExcess
            formattedVoluntaryExcessDisplay
            hasPrices
            hasThirdPartyNoPricesPartner
            isAutoQuote
            isExpired
            isPending
            isQuickQuote
            isRecentlyExpired
            mainDriver
            make
            markedAsFraud
            model
            prices {
                {{Prices}}
            }
            product
            quoteDate
            quoteText
            refreshExpiredPricesUrl
            requestingEntityId
            siteId
            startDate
            status
            typeOfUse
            typeOfUseDisplay
            vehicleReg
            viewAllPricesUrl
            viewDetailsAndEditUrl
            voluntaryExcess
        }
        """;

    /// <summary>
    /// Home counterpart of MotorQuotesRequest; it also refers to $skip, which is why
    /// GetRecentOtherQuotes tracks whether home was added.
    /// </summary>
    private static string HomeQuotesRequest =>
        """
        homeActivities(skip: $skip) {
             totalResults
             activities {
                 ...HomeActivity
             }
        }
        """;
        
    /// <summary>
    /// Home fields: property, rebuild-cost and the two excess values, alongside the status, price
    /// and URL fields common to every product.
    /// </summary>
    private static string HomeActivity =>
        $$"""
        fragment HomeActivity on HomeActivity {
            accidentalDamage
            activityId
            buildingsVoluntaryExcess
            contentsCover
            contentsCoverDisplay
            contentsVoluntaryExcess
            coverType
            coverTypeDisplay
            customerActivityGuid
            formattedBuildingsVoluntaryExcess
            formattedContentsCoverDisplay
            formattedContentsVoluntaryExcess
            formattedQuoteDate
            formattedRebuildCost
            formattedStartDate
            hasPrices
            hasThirdPartyNoPricesPartner
            isAutoQuote
            isExpired
            isHomeFromMotorQuote
            isPending
            isQuickQuote
            isRecentlyExpired
            jointPolicyHolder
            markedAsFraud
            postcode
            prices {
                {{Prices}}
            }
            product
            propertyAddress
            propertyType
            propertyValue
            quoteDate
            quoteText
            rebuildCost
            rebuildCostDisplay
            refreshExpiredPricesUrl
            requestingEntityId
            siteId
            startDate
            status
            udprn
            viewAllPricesUrl
            viewDetailsAndEditUrl
        }
        """;

    /// <summary>
    /// Travel list selection without arguments; GetTravelInitialQuotes and GetRecentOtherQuotes
    /// both use it.
    /// </summary>
    private static string TravelInitialQuotesRequest =>
        $$"""
        travelActivities2 {
            totalCount
            edges {
                cursor
                node {
                    ...TravelActivity
                }
            }
            pageInfo {
                {{PageInfo}}
            }
        }
        """;
        
    /// <summary>
    /// Travel fields: trip start and end dates, the main traveller's names and the optional cover
    /// flags.
    /// </summary>
    private static string TravelActivity =>
        $$"""
        fragment TravelActivity on TravelActivity {
            activityId
            airportCoverIncluded
            businessCoverIncluded
            countryOrRegionCovered
            coverType
            coverTypeDisplay
            cruiseCoverIncluded
            customerActivityGuid
            endDate
            formattedEndDate
            formattedQuoteDate
            formattedStartDate
            gadgetCoverIncluded
            hasPrices
            hasThirdPartyNoPricesPartner
            isAutoQuote
            isExpired
            isHomeFromMotorQuote
            isPending
            isQuickQuote
            isRecentlyExpired
            loadPricesUrl
            mainTravellerFirstName
            mainTravellerSurname
            markedAsFraud
            prices {
               {{Prices}}
            }
            product
            quoteDate
            quoteText
            refreshExpiredPricesUrl
            requestingEntityId
            siteId
            startDate
            status
            viewAllPricesUrl
            viewDetailsAndEditUrl
            winterSportsCoverIncluded
        }
        """;

    /// <summary>
    /// Pet list selection without arguments; GetPetInitialQuotes and GetRecentOtherQuotes both use
    /// it.
    /// </summary>
    private static string PetInitialQuotesRequest =>
        $$"""
        petActivities2 {
            totalCount
            edges {
                cursor
                node {
                    ...PetActivity
                }
            }
            pageInfo {
                {{PageInfo}}
            }
        }
        """;
        
    /// <summary>
    /// Pet fields; the nested pets list selects breed, name and type for each pet on the quote.
    /// </summary>
    private static string PetActivity =>
        $$"""
        fragment PetActivity on PetActivity {
            activityId
            coverType
            customerActivityGuid
            formattedQuoteDate
            formattedStartDate
            hasPrices
            hasThirdPartyNoPricesPartner
            isAutoQuote
            isExpired
            isHomeFromMotorQuote
            isPending
            isQuickQuote
            isRecentlyExpired
            loadPricesUrl
            markedAsFraud
            pets {
                breed
                name
                type
            }
            prices {
                {{Prices}}
            }
            product
            quoteDate
            quoteText
            refreshExpiredPricesUrl
            requestingEntityId
            siteId
            startDate
            status
            viewAllPricesUrl
            viewDetailsAndEditUrl
        }
        """;
        
    /// <summary>
    /// Motorbike list selection without arguments; GetMotorbikeInitialQuotes and
    /// GetRecentVehicleQuotes both use it.
    /// </summary>
    private static string MotorbikeInitialQuotesRequest =>
        $$"""
        motorbikeActivities {
            totalCount
            edges {
                cursor
                node {
                    ...MotorbikeActivity
                }
            }
            pageInfo {
                {{PageInfo}}
            }
        }
        """;
        
    /// <summary>
    /// Motorbike fields. This list is longer than the others: it adds policy-holder details,
    /// bestPremium and serializedActivity, and puts prices last.
    /// </summary>
    private static string MotorbikeActivity =>
        $$"""
        fragment MotorbikeActivity on MotorbikeActivity {
            quoteReference
            title
            forename
            surname
            email
            activityCreatedDate
            inceptionDate
            bestPremium
            formattedBestPremium
            bestPartner
            vehicleRegistration
            quoteCoverType
            voluntaryExcess
            pillionCover
            annualMileage
            yearOfManufacture
            nameIdentifier
            status
            serializedActivity
            model
            make
            abiCode
            dateOfBirth
            pillionCoverDisplay
            annualMileageDisplay
            voluntaryExcessDisplay
            formattedVoluntaryExcessDisplay
            mainDriver
            quoteCoverTypeDisplay
            customerActivityGuid
            isExpired
            isPending
            product
            loadPricesUrl
            quoteDate
            formattedQuoteDate
            siteId
            requestingEntityId
            quoteText
            isAutoQuote
            isQuickQuote
            isHomeFromMotorQuote
            startDate
            formattedStartDate
            isRecentlyExpired
            markedAsFraud
            hasPrices
            activityId
            hasThirdPartyNoPricesPartner
            refreshExpiredPricesUrl
            viewAllPricesUrl
            viewDetailsAndEditUrl
            prices {
                {{Prices}}
            }
        }
        """;

    /// <summary>
    /// Field names only, without braces, so each fragment wraps this in prices { }. Adding a name
    /// here requests it for every product at once.
    /// </summary>
    private static string Prices =>
        """
                brandId
                brandLogoIdentifier
                brandLogoUrl
                brandName
                formattedPremium
                premium
            """;
        
    /// <summary>
    /// Cursor page fields without braces; every cursor-paged selection wraps this in pageInfo { }.
    /// </summary>
    private static string PageInfo =>
        """
                hasNextPage
                hasPreviousPage
                startCursor
                endCursor
            """;
    
    /// <summary>
    /// Retrieves recent vehicle quotes based on the provided quotes needing updates.
    /// </summary>
    /// <param name="quotesNeedsUpdates">The object representing the quotes needing updates.</param>
    /// <returns>The GraphQL query for the recent vehicle quotes.</returns>
    public static string GetRecentVehicleQuotes(QuotesNeedsUpdates quotesNeedsUpdates)
    {
        // The two lists grow in step: each selection added to queries has its fragment added to
        // activities. GraphQL rejects both undefined and unused fragments.
        var queries = new List<string>();
        var activities = new List<string>();
        var containsMotor = false;

        // A product is included only when its flag is false; products are added in the order
        // motor, van, motorbike.
        if (!quotesNeedsUpdates.Motor)
        {
            queries.Add(MotorQuotesRequest);
            activities.Add(MotorActivity);
            // Records that the motor selection, the only one here that uses $skip, is now part of
            // the query.
            containsMotor = true;
        }

        if (!quotesNeedsUpdates.Van)
        {
            queries.Add(VanInitialQuotesRequest);
            activities.Add(VanActivity);
        }
        
        if (!quotesNeedsUpdates.Motorbike)
        {
            queries.Add(MotorbikeInitialQuotesRequest);
            activities.Add(MotorbikeActivity);
        }

        // GraphQL requires every variable used to be declared and every variable declared to be
        // used, so $skip: Int! appears only with motor. For example, Motor false, Van true and
        // Motorbike false give query activities($skip: Int!) with motorActivities,
        // motorbikeActivities and their two fragments.
        var query = containsMotor ? "query activities($skip: Int!)" : "query activities";

        // Commas are insignificant in GraphQL, so joining with ",\n" leaves separate selections
        // and fragment definitions. When all three flags are true, both lists stay empty and the
        // operation body is empty.
        return $$"""
               {{query}} {
                   {{string.Join(",\n", queries.ToArray())}}
               }
               {{string.Join(",\n", activities.ToArray())}}
               """;
    }
    
    /// <summary>
    /// Retrieves recent travel, pet, and home quotes based on the provided quotes needing updates.
    /// </summary>
    /// <param name="quotesNeedsUpdates">The object representing the quotes needing updates.</param>
    /// <returns>The GraphQL query for the recent other quotes.</returns>
    public static string GetRecentOtherQuotes(QuotesNeedsUpdates quotesNeedsUpdates)
    {
        // Mirrors GetRecentVehicleQuotes for home, travel and pet. Home is the only selection here
        // that uses $skip, so containsHome decides the variable declaration.
        var queries = new List<string>();
        var activities = new List<string>();
        var containsHome = false;

        if (!quotesNeedsUpdates.Home)
        {
            queries.Add(HomeQuotesRequest);
            activities.Add(HomeActivity);
            containsHome = true;
        }

        if (!quotesNeedsUpdates.Travel)
        {            
            queries.Add(TravelInitialQuotesRequest);
            activities.Add(TravelActivity);
        }
        
        if (!quotesNeedsUpdates.Pet)
        {
            queries.Add(PetInitialQuotesRequest);
            activities.Add(PetActivity);
        }

        // For example, Home true, Travel false and Pet false yield query activities with no
        // variables, plus travelActivities2, petActivities2 and their fragments.
        var query = containsHome ? "query activities($skip: Int!)" : "query activities";
        
        return $$"""
               {{query}} {
                   {{string.Join(",\n", queries.ToArray())}}
               }
               {{string.Join(",\n", activities.ToArray())}}
               """;
    }
}
