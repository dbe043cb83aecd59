/*
 * Holds report filter values and can be serialized. The date setters turn any text that parses as
 * a date into yyyy/MM/dd, using the Language culture, and keep other text unchanged.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using Torrira.Data.Reporting;



namespace Torrira.Reporting
{    
  [Serializable]
  public class ReportFiltersDescription
  {
    private CultureInfo cInfo;
    public CultureInfo Language
    {
        get
        {
            return cInfo;
            
        }
        set{
            cInfo=value;
        }
    }
    private string fromDateFilter;
    public string FromDateFilter
    {
        get
        {
            return fromDateFilter;
        }
        set
        {
            DateTime date;
            // The value is parsed with the current thread culture, but written with cInfo.
            // Language must be set before the dates, because formatting happens when a date is
            // assigned. If cInfo is null, the current culture is used.
            if (DateTime.TryParse(value, out date))
            {
                // In the format, "/" is the culture's own date separator, so a culture that uses
                // dots writes yyyy.MM.dd.
                fromDateFilter = date.ToString("yyyy/MM/dd",cInfo);
            }
            else
            {
                fromDateFilter = value;
            }
        }
    }
    
    private string toDateFilter;
    /// <summary>
    /// Follows the same parse-and-normalize rule as FromDateFilter.
    /// </summary>
    public string ToDateFilter { get { return toDateFilter; } set 
    { 
        DateTime date;
        if(DateTime.TryParse(value,out date))
        {
            toDateFilter = date.ToString("yyyy/MM/dd", cInfo);
        }
        else
        {
            toDateFilter = value;
        }
    } }
    
    /// <summary>
    /// These public fields are stored as given, with no parsing.
    /// </summary>
    public string caseFilter;
    public string dateFilterType;
    public string fromTimeFilter;
    public string toTimeFilter;
  }
}
