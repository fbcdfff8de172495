// Classes of the Quebec TP-1 return file (QuebecTaxProcessor.GenQCNetFile, TP-80, TP-128), written with the XmlSerializer.
// Only the types and members that the engine sets or reads are here.
using System;
using System.Xml.Serialization;

namespace ZenleRex.TaxEngine2014.MRQXML
{
    public enum codeProvince
    {
        AB,
        BC,
        MB,
        NB,
        NL,
        NS,
        NT,
        NU,
        ON,
        PE,
        QC,
        SK,
        YT
    }

    public enum lienParente
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
        [XmlEnum("3")] Item3,
        [XmlEnum("4")] Item4,
        [XmlEnum("5")] Item5,
        [XmlEnum("7")] Item7,
        [XmlEnum("8")] Item8
    }

    [Serializable]
    public class TP1D
    {
        public TP1DDeclaration Declaration;
        public TP1DTransmission Transmission;
    }

    [Serializable]
    public class TP1DDeclaration
    {
        public TP1DDeclarationFormulaire_TP1D Formulaire_TP1D;
        public TP1DDeclarationInfoDeclaration InfoDeclaration;
        public string noSeqDecl;
    }

    [Serializable]
    [XmlInclude(typeof(TP1DDeclarationFormulaire_TP1DFederales)), XmlInclude(typeof(TP1DDeclarationFormulaire_TP1DTP_80)), XmlInclude(typeof(TP1DDeclarationFormulaire_TP1DTP_128))]
    public class TP1DDeclarationFormulaire_TP1D
    {
        [XmlElement] public object[] Donnees_Financieres_Choisies;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel[] TP1D_Aidant_naturel;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge[] TP1D_Autres_personnes_charge;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_1[] TP1D_Commercants_EcoRenov_Formulaire_1;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_2[] TP1D_Commercants_EcoRenov_Formulaire_2;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_1[] TP1D_Commercants_LogiRenov_Formulaire_1;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2[] TP1D_Commercants_LogiRenov_Formulaire_2;
        public TP1DDeclarationFormulaire_TP1DTP1D_Conjoint TP1D_Conjoint;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1[] TP1D_Coproprietaires_EcoRenov_Formulaire_1;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2[] TP1D_Coproprietaires_EcoRenov_Formulaire_2;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_1[] TP1D_Coproprietaires_LogiRenov_Formulaire_1;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2[] TP1D_Coproprietaires_LogiRenov_Formulaire_2;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible[] TP1D_Enfant_admissible;
        public TP1DDeclarationFormulaire_TP1DTP1D_Enfant_designe TP1D_Enfant_designe;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde[] TP1D_Enfant_frais_garde;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur[] TP1D_Enfant_majeur;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur[] TP1D_Enfant_mineur;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_1[] TP1D_Entrepreneurs_EcoRenov_Formulaire_1;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_2[] TP1D_Entrepreneurs_EcoRenov_Formulaire_2;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_1[] TP1D_Entrepreneurs_LogiRenov_Formulaire_1;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2[] TP1D_Entrepreneurs_LogiRenov_Formulaire_2;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint[] TP1D_ExConjoint;
        public TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_examen TP1D_Frais_scolarite_examen;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes[] TP1D_Frais_scolarite_transferes;
        public TP1DDeclarationFormulaire_TP1DTP1D_Particulier TP1D_Particulier;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative[] TP1D_Personne_incapacite_significative;
        [XmlElement] public TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post[] TP1D_Transfert_enfant_majeur_post;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DFederales
    {
        public byte DF9002;
        [XmlIgnore] public bool DF9002Specified;
        public string DF9006;
        public uint DF9007;
        public string DF9008;
        public string DF9009;
        public string DF900A;
        public codeProvince DF900B;
        public string DF9010;
        public string DF9011;
        public string DF9012;
        public string DF9015;
        public string DF9017;
        [XmlIgnore] public bool DF9017Specified;
        public string DF9018;
        public string DF9019;
        public string DF9020;
        public TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres Informations_financieres;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres
    {
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel
    {
        public string H10;
        public string H12;
        public string H14;
        public string H18;
        public lienParente H8;
        public TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge Proche_heberge;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge
    {
        public ushort H24;
        [XmlIgnore] public bool H24Specified;
        public ushort H26;
        [XmlIgnore] public bool H26Specified;
        public ushort H28;
        [XmlIgnore] public bool H28Specified;
        public string H40;
        [XmlIgnore] public bool H42Specified;
        [XmlIgnore] public bool H44Specified;
        [XmlIgnore] public bool H46Specified;
        [XmlIgnore] public bool H47Specified;
        [XmlIgnore] public bool H49Specified;
        [XmlIgnore] public bool H50Specified;
        [XmlIgnore] public bool H52Specified;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge
    {
        public string A31;
        public string A32;
        public string A33;
        public string A34;
        public lienParente A35;
        [XmlElement] public object[] Montant_autre_personne_charge;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA40
    {
        public string ligne;
        public string Value;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA42
    {
        public string ligne;
        public string Value;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA44
    {
        public string ligne;
        public string Value;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA48
    {
        public string ligne;
        public string Value;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA52
    {
        public string ligne;
        public string Value;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA54
    {
        public string ligne;
        public string Value;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_1
    {
        public string ER410;
        public string ER420;
        public string ER430;
        [XmlIgnore] public bool ER430Specified;
        public string ER440;
        [XmlIgnore] public bool ER440Specified;
        public string ER4500;
        public string ER4501;
        public string ER4502;
        public string ER4503;
        public string ER4504;
        public string ER4505;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_2
    {
        public string ER411;
        public string ER421;
        public string ER431;
        [XmlIgnore] public bool ER431Specified;
        public string ER441;
        [XmlIgnore] public bool ER441Specified;
        public string ER4510;
        public string ER4511;
        public string ER4512;
        public string ER4513;
        public string ER4514;
        public string ER4515;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_1
    {
        public string LR410;
        public string LR420;
        public string LR430;
        [XmlIgnore] public bool LR430Specified;
        public string LR440;
        [XmlIgnore] public bool LR440Specified;
        public string LR4500;
        public string LR4501;
        public string LR4502;
        public string LR4503;
        public string LR4504;
        public string LR4505;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2
    {
        public string LR411;
        public string LR421;
        public string LR431;
        [XmlIgnore] public bool LR431Specified;
        public string LR441;
        [XmlIgnore] public bool LR441Specified;
        public string LR4510;
        public string LR4511;
        public string LR4512;
        public string LR4513;
        public string LR4514;
        public string LR4515;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Conjoint
    {
        public string TP31;
        public string TP32;
        public string TP36;
        public string TP37;
        public string TP41;
        public string TP50;
        public string TP52;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1
    {
        public string ER210;
        public string ER220;
        public string ER230;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2
    {
        public string ER211;
        public string ER221;
        public string ER231;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_1
    {
        public string LR220;
        public string LR230;
        public string LR240;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2
    {
        public string LR221;
        public string LR231;
        public string LR241;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible
    {
        public lienParente C1A;
        public string C300;
        public string C3001;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Enfant_designe
    {
        public string P50;
        public string P501;
        public string P51;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde
    {
        public string C291;
        public string C30;
        public ulong C302;
        [XmlIgnore] public bool C302Specified;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur
    {
        public string A23;
        public string A24;
        public string A25;
        public string A26;
        public lienParente A27;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur
    {
        public string A02;
        public string A03;
        public string A04;
        public string A05;
        public lienParente A06;
        [XmlIgnore] public bool A10Specified;
        [XmlIgnore] public bool A12Specified;
        [XmlIgnore] public bool A16Specified;
        [XmlIgnore] public bool A20Specified;
        [XmlIgnore] public bool A21Specified;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_1
    {
        public string ER300;
        public string ER310;
        [XmlIgnore] public bool ER310Specified;
        public string ER320;
        public string ER330;
        [XmlIgnore] public bool ER330Specified;
        public string ER340;
        public string ER350;
        [XmlIgnore] public bool ER350Specified;
        public string ER360;
        [XmlIgnore] public bool ER360Specified;
        public string ER3700;
        public string ER3701;
        public string ER3702;
        public string ER3703;
        public string ER3704;
        public string ER3705;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_2
    {
        public string ER301;
        public string ER311;
        [XmlIgnore] public bool ER311Specified;
        public string ER321;
        public string ER331;
        [XmlIgnore] public bool ER331Specified;
        public string ER341;
        public string ER351;
        [XmlIgnore] public bool ER351Specified;
        public string ER361;
        [XmlIgnore] public bool ER361Specified;
        public string ER3710;
        public string ER3711;
        public string ER3712;
        public string ER3713;
        public string ER3714;
        public string ER3715;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_1
    {
        public string LR300;
        public string LR310;
        [XmlIgnore] public bool LR310Specified;
        public string LR320;
        public string LR330;
        [XmlIgnore] public bool LR330Specified;
        public string LR340;
        public string LR350;
        [XmlIgnore] public bool LR350Specified;
        public string LR360;
        [XmlIgnore] public bool LR360Specified;
        public string LR3700;
        public string LR3701;
        public string LR3702;
        public string LR3703;
        public string LR3704;
        public string LR3705;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2
    {
        public string LR301;
        public string LR311;
        [XmlIgnore] public bool LR311Specified;
        public string LR321;
        public string LR331;
        [XmlIgnore] public bool LR331Specified;
        public string LR341;
        public string LR351;
        [XmlIgnore] public bool LR351Specified;
        public string LR361;
        [XmlIgnore] public bool LR361Specified;
        public string LR3710;
        public string LR3711;
        public string LR3712;
        public string LR3713;
        public string LR3714;
        public string LR3715;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint
    {
        public string TP224;
        public string TP2411T;
        public string TP241T;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_examen
    {
        public string T681;
        public string T682;
        public lienParente T684;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes
    {
        public string A60;
        public string A61;
        public string A62;
        public string A63;
        public lienParente A64;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Particulier
    {
        public TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres Informations_financieres;
        public string TP1;
        public string TP11;
        public string TP12;
        public string TP13;
        public string TP1801;
        public string TP1802;
        public string TP1815;
        public string TP2;
        public string TP20;
        public string TP3;
        public string TP4;
        public string TP498;
        public string TP499;
        public uint TP4992;
        [XmlIgnore] public bool TP4992Specified;
        public string TP5;
        public string TP550;
        public string TP551;
        public string TP6;
        public string TP701;
        public string TP702;
        public string TP703;
        public string TP801;
        public codeProvince TP802;
        public string TP9;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres
    {
        public string F9917;
        public byte TP18;
        public string TP4811;
        public string TP4812;
        public string TP4813;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieresF9917
    {
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative
    {
        public lienParente O10;
        public string O12;
        public string O14;
        public string O16;
        public string O18;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post
    {
        public string S201;
        public string S202;
        public lienParente S204;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP_128
    {
        public TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres Informations_financieres;
        public string Z16;
        public string Z18;
        public string Z181;
        public codeProvince Z19;
        public string Z20;
        public string Z32;
        public string Z33;
        public ushort Z34;
        [XmlIgnore] public bool Z34Specified;
        [XmlIgnore] public bool Z36Specified;
        [XmlIgnore] public bool Z38Specified;
        public string Z40;
        public string Z50;
        [XmlIgnore] public bool Z51Specified;
        public string Z55;
        [XmlIgnore] public bool Z56Specified;
        public string Z6;
        public string Z60;
        [XmlIgnore] public bool Z61Specified;
        public string Z65;
        [XmlIgnore] public bool Z66Specified;
        public string Z8;
        public string Z9;
        public byte ZG;
        [XmlIgnore] public bool ZGSpecified;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres
    {
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP_80
    {
        public TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres Informations_financieres;
        public string U121;
        public string U14;
        public string U16;
        public string U18;
        public string U181;
        public codeProvince U19;
        public double U20;
        public string U22;
        public string U24;
        public string U28;
        public string U30;
        public string U32;
        public uint U34;
        [XmlIgnore] public bool U38Specified;
        public string U4;
        public string U46A;
        public string U46B;
        public string U46C;
        public string U46D;
        [XmlIgnore] public bool U470Specified;
        [XmlIgnore] public bool U471Specified;
        [XmlIgnore] public bool U472Specified;
        [XmlIgnore] public bool U473Specified;
        [XmlIgnore] public bool U474Specified;
        [XmlIgnore] public bool U475Specified;
        [XmlIgnore] public bool U476Specified;
        [XmlIgnore] public bool U477Specified;
        public string U5;
        public string U50;
        public byte UG;
        [XmlIgnore] public bool UGSpecified;
    }

    [Serializable]
    public class TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres
    {
    }

    [Serializable]
    public class TP1DDeclarationInfoDeclaration
    {
        public string AdrCourriel;
        public string DateCreatDecl;
        public byte NoAutorLogcl;
        public TP1DDeclarationInfoDeclarationNoControleDecl NoControleDecl;
        public string NoLogcl;
        public string NoSerieLogcl;
    }

    [Serializable]
    public class TP1DDeclarationInfoDeclarationNoControleDecl
    {
        public string NoPrep;
        public string NoReper;
    }

    [Serializable]
    public class TP1DTransmission
    {
        public string AdrEmet;
        public string AdrRQ;
        public string DateTransm;
        public string HeureTransm;
        public TP1DTransmissionIndProd IndProd;
        public string NoEmet;
        public string NoTransm;
    }

    public enum TP1DTransmissionIndProd
    {
        P
    }
}
