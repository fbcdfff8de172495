/*
 * Declares shared types and holds no executable code: small enums, the long enum YPC, two delegate
 * types, and interfaces whose members work with strings, DataTable and DataRow values,
 * StringCollection and ArrayList. Every enum except DGR starts at 0 and counts up in declaration
 * order; DGR starts at 1. YMR and OMR are the handler types of WMR's two events, and FMR is a
 * parameter type of RSB.HS and RSB.IS, so these declarations depend on one another and a change to
 * one can require changes to the others.
 */
using System;
using ZenleRex.TaxEngine2014.TaxDataRep;
using ZenleRex.TaxEngine2014;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// Four members with implicit values 0 to 3. K, at 0, is also what default(OGR) and an
    /// unassigned field of this type hold; WGR.R returns this type.
    /// </summary>
    public enum OGR
    {
        K,
        Z,
        B,
        Q
    }

    /// <summary>
    /// Values run 1 to 3 because K is set to 1 and the rest follow it. default(DGR) is 0, which
    /// matches no member, so code reading this type can meet an unnamed value.
    /// </summary>
    public enum DGR
    {
        K = 1,
        Z,
        B
    }

    /// <summary>
    /// Three members, valued 0 to 2.
    /// </summary>
    public enum YGR
    {
        K,
        Z,
        B
    }

    /// <summary>
    /// Four members valued 0 to 3, with the same names as DPC below; the shared names do not make
    /// the two interchangeable, since converting between enum types needs an explicit cast.
    /// </summary>
    public enum CGR
    {
        K,
        Z,
        B,
        Q
    }

    public enum DPC
    {
        K,
        Z,
        B,
        Q
    }

    /// <summary>
    /// No member has an explicit value, so each is numbered by its position from 0. Inserting or
    /// removing a member renumbers every member after it and changes any value stored or compared
    /// as an int. Many names match fields that LMR.ZI sets on its row, such as KB, UB, CQ and BK.
    /// </summary>
    public enum YPC
    {
        K,
        Z,
        B,
        Q,
        C,
        R,
        D,
        O,
        W,
        M,
        A,
        S,
        N,
        L,
        U,
        V,
        XK,
        KK,
        ZK,
        BK,
        QK,
        CK,
        RK,
        DK,
        FK,
        YK,
        WK,
        GK,
        MK,
        EK,
        AK,
        HK,
        IK,
        TK,
        PK,
        NK,
        JK,
        UK,
        VK,
        XZ,
        KZ,
        BZ,
        QZ,
        CZ,
        RZ,
        DZ,
        FZ,
        YZ,
        OZ,
        WZ,
        GZ,
        MZ,
        EZ,
        AZ,
        HZ,
        SZ,
        IZ,
        TZ,
        PZ,
        NZ,
        LZ,
        JZ,
        UZ,
        VZ,
        XB,
        KB,
        ZB,
        BB,
        QB,
        CB,
        RB,
        DB,
        FB,
        YB,
        OB,
        WB,
        GB,
        EB,
        HB,
        SB,
        IB,
        TB,
        PB,
        JB,
        UB,
        VB,
        XQ,
        KQ,
        ZQ,
        BQ,
        QQ,
        CQ,
        RQ,
        DQ,
        FQ,
        YQ,
        OQ,
        WQ,
        GQ,
        MQ,
        EQ,
        AQ,
        HQ,
        SQ,
        IQ,
        TQ,
        NQ,
        LQ,
        JQ,
        UQ,
        VQ,
        XC,
        KC,
        ZC,
        CC,
        DC,
        FC,
        YC,
        OC,
        WC,
        GC,
        MC,
        EC,
        HC,
        SC,
        TC,
        NC,
        JC,
        UC,
        VC,
        XR,
        KR,
        ZR,
        BR,
        QR,
        CR,
        DR,
        FR,
        YR,
        OR,
        WR,
        GR,
        MR,
        ER,
        AR,
        HR,
        IR,
        NR,
        JR,
        UR,
        VR,
        XD,
        KD,
        ZD,
        BD,
        QD,
        CD,
        RD,
        DD,
        FD,
        YD,
        OD,
        WD,
        GD,
        MD,
        ED,
        AD,
        HD,
        SD,
        TD,
        PD,
        ND,
        JD,
        UD,
        VD,
        XF,
        KF,
        ZF,
        BF,
        QF,
        CF,
        RF,
        DF,
        FF,
        YF,
        OF,
        WF,
        GF,
        MF,
        AF,
        HF,
        SF,
        IF,
        TF,
        PF,
        JF,
        UF,
        VF,
        XY,
        KY,
        ZY,
        BY,
        QY,
        CY,
        RY,
        DY,
        FY,
        YY,
        OY,
        WY,
        GY,
        MY,
        EY,
        AY,
        HY,
        SY,
        IY,
        TY,
        PY,
        NY,
        LY,
        JY,
        UY,
        VY,
        XO,
        KO,
        ZO,
        BO,
        QO,
        CO,
        RO,
        DO,
        FO,
        YO,
        OO,
        WO,
        GO,
        MO,
        EO,
        AO,
        HO,
        SO,
        IO,
        TO,
        PO,
        NO,
        JO,
        UO,
        VO,
        XW,
        KW,
        ZW,
        BW,
        QW,
        CW,
        RW,
        DW,
        FW,
        YW,
        OW,
        WW,
        GW,
        MW,
        EW,
        AW,
        HW,
        SW,
        IW,
        TW,
        PW,
        NW,
        LW,
        JW,
        UW,
        VW,
        XG,
        KG,
        BG,
        QG,
        CG,
        RG,
        DG,
        FG,
        YG,
        OG,
        WG,
        GG,
        MG,
        EG,
        AG,
        HG,
        SG,
        IG,
        TG,
        PG,
        NG,
        JG,
        VG,
        XM,
        KM,
        ZM,
        BM,
        QM,
        CM,
        RM,
        DM,
        FM,
        YM,
        OM,
        WM,
        GM,
        EM,
        AM,
        HM,
        SM,
        IM,
        TM,
        PM,
        NM,
        LM,
        JM,
        UM,
        VM,
        XE,
        KE,
        ZE,
        BE,
        QE,
        CE,
        RE,
        DE,
        FE,
        YE,
        WE,
        GE,
        ME,
        EE,
        AE,
        HE,
        SE,
        IE,
        TE,
        NE,
        JE,
        UE,
        VE,
        XA,
        KA,
        ZA,
        BA,
        QA,
        CA,
        RA,
        DA,
        FA,
        YA,
        OA,
        WA,
        GA,
        EA,
        AA,
        HA,
        IA,
        TA,
        PA,
        NA,
        JA,
        VA,
        XH,
        KH,
        ZH,
        BH,
        QH,
        CH,
        RH,
        DH,
        FH,
        YH,
        OH,
        WH,
        GH,
        MH,
        EH,
        AH,
        HH,
        SH,
        IH,
        TH,
        PH,
        NH,
        JH,
        UH,
        VH,
        XS,
        KS,
        ZS,
        BS,
        QS,
        CS,
        RS,
        FS,
        YS,
        OS,
        WS,
        GS,
        MS,
        ES,
        AS,
        HS,
        SS,
        IS,
        TS,
        PS,
        LS,
        JS,
        VS,
        /// <summary>
        /// XI through VI reuse names that RSB and LMR use for methods; here they are only enum
        /// values.
        /// </summary>
        XI,
        KI,
        ZI,
        BI,
        QI,
        CI,
        RI,
        DI,
        FI,
        YI,
        OI,
        WI,
        GI,
        MI,
        EI,
        AI,
        HI,
        II,
        TI,
        PI,
        NI,
        JI,
        UI,
        VI,
        XT,
        KT,
        ZT,
        QT,
        RT,
        DT,
        FT,
        WT,
        GT,
        MT,
        ET,
        HT,
        ST,
        IT,
        TT,
        LT,
        JT,
        VT,
        XP,
        KP,
        ZP,
        BP,
        QP,
        RP,
        DP,
        FP,
        YP,
        OP,
        WP,
        GP,
        MP,
        EP,
        AP,
        HP,
        IP,
        TP,
        PP,
        NP,
        LP,
        JP,
        UP,
        VP,
        XN,
        KN,
        ZN,
        QN,
        CN,
        RN,
        DN,
        FN,
        YN,
        WN,
        GN,
        MN,
        EN,
        AN,
        HN,
        IN,
        TN,
        PN,
        JN,
        UN,
        VN,
        XL,
        KL,
        ZL,
        BL,
        QL,
        RL,
        DL,
        FL,
        YL,
        OL,
        WL,
        GL,
        ML,
        EL,
        HL,
        SL,
        IL,
        TL,
        PL,
        JL,
        UL,
        VL,
        XJ,
        KJ,
        ZJ,
        BJ,
        QJ,
        CJ,
        RJ,
        DJ,
        FJ,
        YJ,
        OJ,
        WJ,
        GJ,
        MJ,
        /// <summary>
        /// The last member; its value is one less than the number of members.
        /// </summary>
        EJ
    }

    /// <summary>
    /// Implementers must provide event K with handler type YMR, event Z with handler type OMR, and
    /// a bool-returning B.
    /// </summary>
    public interface WMR
    {
        event YMR K;
        event OMR Z;
        bool B();
    }

    /// <summary>
    /// A single parameterless method; RSB.HS and RSB.IS accept instances of this interface.
    /// </summary>
    public interface FMR
    {
        void K();
    }

    /// <summary>
    /// Handler type for WMR.K; it receives only the sender.
    /// </summary>
    public delegate void YMR(object sender);
    /// <summary>
    /// Handler type for WMR.Z; it receives the sender and a string parameter named form.
    /// </summary>
    public delegate void OMR(object sender, string form);
    /// <summary>
    /// Fifteen string properties, R of type OGR and D of type int; D is the only member with a
    /// setter.
    /// </summary>
    public interface WGR
    {
        string K { get; }
        string Z { get; }
        string B { get; }
        string Q { get; }
        string C { get; }
        OGR R { get; }
        int D { get; set; }
        string O { get; }
        string W { get; }
        string M { get; }
        string A { get; }
        string S { get; }
        string N { get; }
        string L { get; }
        string U { get; }
        string V { get; }
        string XK { get; }
    }

    /// <summary>
    /// Combines read-only properties with methods over ADO.NET data. BK, RK, DK, FK and YK each
    /// come as two overloads, one taking the data object alone and one that adds a leading string,
    /// and for BK and DK also a second extra parameter.
    /// </summary>
    public interface BGR
    {
        string S { get; }
        string N { get; }
        string L { get; }

        int U { get; }

        int V { get; }

        string XK { get; }

        void KK();

        /// <summary>
        /// Returns a List of RGR for a string argument.
        /// </summary>
        List<RGR> ZK(string K);

        void BK(DataTable K, int Z);

        void BK(string K, int Z, DataTable B);

        void QK();

        void CK(string K);

        void RK(DataTable K);

        void RK(string K);

        void DK(DataRow K);

        /// <summary>
        /// B is an out parameter, so every implementation must assign it before returning normally.
        /// </summary>
        void DK(string K, DataRow Z, out bool B);

        void FK(DataRow K);

        void FK(string K, DataRow Z);

        void YK(DataRow K);

        void YK(string K, DataRow Z);

        void WK(int K);

        /// <summary>
        /// Maps a string to an int.
        /// </summary>
        int GK(string K);
    }

    /// <summary>
    /// HS and IS both take a string and an FMR instance, and IS adds a bool; the methods that
    /// return results are SS, PS, both LS overloads, JS and VS.
    /// </summary>
    public interface RSB
    {
        void HS(string K, FMR Z);

        string SS();

        void IS(string K, FMR Z, bool B);

        void TS();

        /// <summary>
        /// PS and both LS overloads return StringCollection; LS exists with and without a bool
        /// argument.
        /// </summary>
        StringCollection PS(bool K);

        StringCollection LS();

        StringCollection LS(bool K);

        /// <summary>
        /// Returns a non-generic ArrayList, so callers receive elements typed as object and must
        /// cast them.
        /// </summary>
        ArrayList JS();

        StringCollection VS();

        void XI();
    }
}
