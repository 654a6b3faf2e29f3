namespace WelteRio
{
    /// <summary>
    /// What a report, fill or selection page is for.
    /// </summary>
    public enum ReportConfigType
    {
        // 股票截面
        Stock_Point_Data = 1,
        // 行业截面
        Industry_Point_Data = 2,
        // 指数截面
        Index_Point_Data = 3,
        // 指数行业截面
        IndexIndustry_Point_Data = 4,
        // 股票序列
        Stock_Time_Data = 5,
        // 行业序列
        Industry_Time_Data = 6,
        // 指数序列
        Index_Time_Data = 7,
        // 指数行业序列
        IndexIndustry_Time_Data = 8,
        // 研究员、机构
        AnalystType = 9,
        InstitutionType = 10,

        Stock_IndicatorCurve = 11,
        Industry_IndicatorCurve,
        IndexMarket_IndicatorCurve,
        IndexIndustry_IndicatorCurve,
        REPORT_TS_SECTOR_MEM,
        REPORT_TS_MARKET_MEM,
        REPORT_TS_INDEXSECTOR_MEM,
        GICS,
        Broker
    }

    public enum FillDataType
    {
        StockCodeType,
        EstateIndustryCodeType,
        StockIndexCodeType,
        DateFillType,
        OrgCodeType,
        ResearchCodeType
    }

    /// <summary>
    /// 日期类型: all calendar days, or the trading days of one exchange.
    /// </summary>
    public enum DateType
    {
        AllDateType,
        ShanghaiDateType,
        ShenzhenDateType
    }

    public enum DateIntervalType
    {
        DayIntervalType,
        WeekIntervalType,
        MouthIntervalType,
        SeasonIntervalType,
        HalfYearIntervalType,
        YearIntervalType,
        CusDayIntervalType
    }

    /// <summary>
    /// The arguments a worksheet function takes before its parameters; the values lie outside
    /// every parameter id of the service.
    /// </summary>
    public enum LocalParamCode
    {
        StockId = 1,
        IndustryId = 2,
        IndexId = 3,
        FundId = 4,
        InsId = 5,
        PrivateIdxId = 6,
        IndexName = 7,
        LoginUser = 8
    }

    /// <summary>
    /// How a parameter's default value counts: as it is, or in units back from today.
    /// </summary>
    public enum DefaultType
    {
        Auto = 0,
        Fixed = 1,
        Day = 2,
        Week = 3,
        Month = 4,
        Quarter = 5,
        Year = 6,
        CustomDay = 7
    }

    /// <summary>
    /// Parameter ids of the service: the date parameters, the begin and end dates of a series and
    /// the series settings 301-304.
    /// </summary>
    public enum ParamsListType
    {
        SFRQ = 101,
        BFRQ = 102,
        PFRQ = 103,
        BBRQ = 104,
        BBRQZ = 106,
        DATA_DATE = 107,
        EFFECTIVE_DATE = 108,
        SDATE = 111,
        START = 115,
        END = 116,
        INCREASE_RATIO = 301,
        INCREASE_BASE = 302,
        DEC_SCALE = 303,
        GROWTH_MODE = 304
    }

    /// <summary>
    /// Industry classifications, by the security types of the security table.
    /// </summary>
    public enum IndustryType
    {
        IND1 = 205,
        IND2 = 206,
        IND10001 = 202,
        IND10002 = 203
    }

    public enum StockType
    {
        INDEX = 102
    }

    /// <summary>
    /// 机构类型, by the organisation table's type numbers; SP_OT_TOT stands for all of them.
    /// </summary>
    public enum SP_OrganType
    {
        SP_OT_TOT = 0,
        SP_OT_Securities = 1,
        SP_OT_Institution = 2,
        SP_OT_Fund = 3,
        SP_OT_Hongkong = 4,
        SP_OT_Internatinal = 5
    }

    /// <summary>
    /// 时间序列设置: what TimeSeriesSettingsForm.GetSettings reads off its controls.
    /// </summary>
    public class TimeSeriesSettings
    {
        // 1 trading days, 0 calendar days
        public int mDateType = 1;
        public string mExchangeId = "";
        public string mBeginDate = "";
        public string mEndDate = "";
        // 0 previous value, 1 NULL, 2 empty
        public int mFillType = 1;
        // 1 day, -1 week, -2 month, -3 quarter, -4 half-year, -5 year, N every N days
        public int mDateInterval = 1;
    }

    /// <summary>
    /// 排列方向 of a report's output.
    /// </summary>
    public enum Orientatio
    {
        Horizontally,
        Vertically
    }

    /// <summary>
    /// 分组方式 of a time-series report: by security or by indicator.
    /// </summary>
    public enum GroupingMethod
    {
        GroupCodes,
        GroupIndicators
    }

    /// <summary>
    /// A chosen indicator: its id, and its parameters as ParamEditForm returns them (a 2-D array
    /// of parameter id and value), or null when it has none.
    /// </summary>
    public class IndexParam
    {
        public string mId = "";
        public object mParam;
    }

    /// <summary>
    /// 输出设置: what SectionOutputForm and TimeSeriesOutputForm read off their controls.
    /// </summary>
    public class OutputSettings
    {
        public Orientatio mOrientatio;
        public GroupingMethod mGroupingMethod;
        // 1 ascending, 2 descending
        public int mDateSort;
        public bool mShowCodeAndName;
        public bool mShowIndicatorName;
        public bool mShowParams;
        public bool mShowUnit;
        public bool mShowDate;
    }
}
