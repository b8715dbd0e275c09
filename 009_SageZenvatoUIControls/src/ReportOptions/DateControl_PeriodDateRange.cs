/*
 * Offers a time frame combo box with From and To inputs in two forms, date pickers and period
 * combo boxes, plus one custom-dates flag. The flag is exposed as UseCustomDates and as its
 * inverse, and each real change raises PropertyChanged for both names so listeners bound to either
 * stay current.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls.ReportOptions;

[DesignTimeVisible(true)]
public partial class DateControl_PeriodDateRange : ReportUserControlBase, IDateControl_PeriodDateView, INotifyPropertyChanged
{
    private bool m_bUseCustomDates = false;

    public DateControl_PeriodDateRange()
      : base()
    {
    }

    public override void InitializeThisControl()
    {
        this.InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
    }

    public event PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string propertyName)
    {
      OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }
    protected void OnPropertyChanged(PropertyChangedEventArgs e)
    {
      // Copying the handler to a local first means a listener that unsubscribes between the null
      // check and the call cannot cause a null reference.
      PropertyChangedEventHandler handler = this.PropertyChanged;
      if (handler != null)
        handler(this, e);
    }

      public bool UseCustomDates
      {
         get { return m_bUseCustomDates; }
         set
         {
            // Assigning the value the flag already has raises nothing; only an actual flip
            // notifies.
            if (m_bUseCustomDates != value)
            {
               m_bUseCustomDates = value;
               this.OnPropertyChanged("UseCustomDates");
               this.OnPropertyChanged("NotUseCustomDates");
            }
         }
      }

      public bool NotUseCustomDates
      {
         get { return !m_bUseCustomDates; }
         set
         {
            // For example, with the flag false, NotUseCustomDates reads true; assigning false here
            // sets the flag to true and raises both notifications.
            if (!m_bUseCustomDates != value)
            {
               m_bUseCustomDates = !value;
               this.OnPropertyChanged("NotUseCustomDates");
               this.OnPropertyChanged("UseCustomDates");
            }
         }
      }

      public ComboBox DateSelector
      {
        get { return m_rangeSelector; }
      }

      public ZenvatoDateTimePicker FromDate
      {
        get { return m_fromDate; }
      }

      public ZenvatoDateTimePicker ToDate
      {
        get { return m_toDate; }
      }

      /// <summary>
      /// In the designer layout these period combo boxes take the same positions and tab indexes as
      /// the date pickers.
      /// </summary>
      public ComboBox FromPeriod
      {
        get {return m_fromPeriod;}
      }

      public ComboBox ToPeriod
      {
        get {return m_toPeriod;}
      }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
