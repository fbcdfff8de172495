/*
 * Declares the settings an e-file component reads: paired number and password values, a computer
 * identifier, a version type, web addresses, contact and assessment text, and city and province
 * defaults. Only DCN_Number can also be assigned.
 */
namespace ZenleRex.TaxEngine2014
{
    public interface EfileSettingsInterface
    {
        string EfileNumber { get;}
        string QCEfileNumber { get;}
        string EfilePassword { get;}
        string QCEfilePassword { get;}
        string ComputerId { get;}
        ProductVersionType VersionType { get;}
        int DCN_Number { get; set; }

        string EfileWebURL { get;}
        string EfilePlusWebURL { get; }
        string EfilePlusWebService { get; }

        string ContactAutorization { get;}
        string PreAssessment { get;}
        string PostAssessment { get;}

        string DiscounterNumber { get;}
        string DefaultCity { get;}
        string DefaultProvince { get;}
        string ContactIno { get;}
    }
}
