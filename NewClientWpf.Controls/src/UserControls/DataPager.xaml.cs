using System;
using System.Windows;
using System.Windows.Controls;
using NewClientWpf.Controls.ViewModels;

namespace NewClientWpf.Controls.UserControls
{
    /// <summary>
    /// Pager for a list of TotalCount rows shown PageSize at a time. PageIndex counts from 1; the
    /// page buttons set it, and the list's view model follows it through its binding.
    /// </summary>
    public partial class DataPager : UserControl
    {
        public static readonly DependencyProperty PageSizeProperty =
            DependencyProperty.Register("PageSize", typeof(int), typeof(DataPager), new PropertyMetadata(20, OnPagingChanged));

        public static readonly DependencyProperty TotalCountProperty =
            DependencyProperty.Register("TotalCount", typeof(int), typeof(DataPager), new PropertyMetadata(0, OnPagingChanged));

        public static readonly DependencyProperty PageIndexProperty =
            DependencyProperty.Register("PageIndex", typeof(int), typeof(DataPager), new PropertyMetadata(1, OnPagingChanged));

        public DataPager()
        {
            InitializeComponent();
            Refresh();
        }

        public int PageSize
        {
            get { return (int)GetValue(PageSizeProperty); }
            set { SetValue(PageSizeProperty, value); }
        }

        public int TotalCount
        {
            get { return (int)GetValue(TotalCountProperty); }
            set { SetValue(TotalCountProperty, value); }
        }

        public int PageIndex
        {
            get { return (int)GetValue(PageIndexProperty); }
            set { SetValue(PageIndexProperty, value); }
        }

        /// <summary>
        /// Pages needed for TotalCount rows, at least 1: 41 rows of 20 make 3 pages.
        /// </summary>
        public int PageCount => PageSize <= 0 ? 1 : Math.Max(1, (TotalCount + PageSize - 1) / PageSize);

        /// <summary>
        /// Which page buttons can be used from the current page.
        /// </summary>
        public PageCanOperator CanOperator
        {
            get
            {
                bool canPre = PageIndex > 1;
                bool canNext = PageIndex < PageCount;
                if (canPre && canNext) return PageCanOperator.CanALL;
                if (canPre) return PageCanOperator.CanPre;
                if (canNext) return PageCanOperator.CanNext;
                return PageCanOperator.CanNotAll;
            }
        }

        private static void OnPagingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DataPager)?.Refresh();
        }

        private void Refresh()
        {
            var can = CanOperator;
            btnFirst.IsEnabled = btnPrev.IsEnabled = can == PageCanOperator.CanALL || can == PageCanOperator.CanPre;
            btnNext.IsEnabled = btnLast.IsEnabled = can == PageCanOperator.CanALL || can == PageCanOperator.CanNext;
            txtPage.Text = $"{PageIndex}/{PageCount}";
        }

        private void GoToPage(int newIndex)
        {
            PageIndex = Math.Max(1, Math.Min(newIndex, PageCount));
        }

        private void BtnFirst_OnClick(object sender, RoutedEventArgs e) => GoToPage(1);

        private void BtnPrev_OnClick(object sender, RoutedEventArgs e) => GoToPage(PageIndex - 1);

        private void BtnNext_OnClick(object sender, RoutedEventArgs e) => GoToPage(PageIndex + 1);

        private void BtnLast_OnClick(object sender, RoutedEventArgs e) => GoToPage(PageCount);
    }
}
