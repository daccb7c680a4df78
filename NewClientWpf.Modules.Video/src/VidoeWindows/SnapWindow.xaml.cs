/*
 * Shows the .bmp snapshots found in the folder of a given image path, one at a time, with arrows
 * that wrap around the list, a description built from the device and channel, a remark saved per
 * file, and printing. ReadImg loads files and images into two index-aligned arrays and shows the
 * newest. SetImagePic is the single refresh point every navigation path calls, updating image,
 * title, description and remark from showIndex. The PrintDocument's page handler reads the same
 * showIndex, so the printed page matches the image on screen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using CommonServiceLocator;
using Prism.Events;

namespace NewClientWpf.Modules.Video.VidoeWindows
{
    /// <summary>
    /// SnapWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SnapWindow : BaseDialog
    {
        /// <summary>
        /// Only its directory is used: ReadImg scans it and the browse button opens it.
        /// </summary>
        private readonly string imagePath;
        private string channelName;

        /// <summary>
        /// Looked up once from devId; its vehicle number and device ID feed the title and
        /// description.
        /// </summary>
        private readonly DeviceModel dev;
        /// <summary>
        /// imgs and files are kept index-aligned so showIndex selects both an image and its file,
        /// and total equals their length.
        /// </summary>
        private BitmapImage[] imgs;
        private int showIndex;
        private int total;
        private FileInfo[] files;
        private readonly PrintDocument printDocument;
        private readonly IEventAggregator _iEventAggregator;
        public SnapWindow(string imagePath, string devId)
        {
            this.InitializeComponent();
            _iEventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            printDocument = new PrintDocument
            {
                DocumentName = ResourceHelper.FindKey("SnapShotPrintDocName")
            };
            // The page handler is attached once here, so each Print call renders the snapshot
            // currently selected.
            printDocument.PrintPage += PrintDocument_PrintPage;
            this.imagePath = imagePath;
            dev = DeviceManager.Instance.GetDevice(devId);
            // Runs last because it needs imagePath and dev set above.
            ReadImg();
        }

        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            string imgPath = files[showIndex].FullName;
            Font f = new Font(ResourceHelper.FindKey("DefaultFontFamily"), 16);
            SolidBrush brush = new SolidBrush(System.Drawing.Color.Black);
            Graphics g = e.Graphics;
            float lineHeight = 5;
            string tip = ResourceHelper.FindKey("SnapShotManual");
            SizeF size = g.MeasureString(tip, f);
            // Centres the heading across the paper width, 5 units from the top.
            float x = (e.PageSettings.PaperSize.Width - size.Width) / 2;
            g.DrawString(tip, f, brush, x, lineHeight, new StringFormat());
            // The image starts below the heading plus a 20-unit gap, e.g. a heading 25.6 high puts
            // the image at y = 5 + 25 + 20 = 50.
            lineHeight += (int)size.Height + 20;
            Bitmap img = new Bitmap(imgPath);
            // Drawn at its own size from x = 5, with no scaling to the page.
            g.DrawImage(img, new System.Drawing.Point(5, (int)lineHeight));
            lineHeight += img.Height + 20;

            // The description goes below the image only when the box is ticked; a null IsChecked
            // counts as unticked.
            if (ckPrintDes.IsChecked != null && ckPrintDes.IsChecked.Value)
            {
                g.DrawString(TxtDescribe.Text, f, brush, 5, lineHeight, new StringFormat());
            }
        }

        private void ReadImg()
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetDirectoryName(imagePath));
                // Oldest first by creation time, so the last index is the newest snapshot.
                files = directoryInfo.GetFiles("*.bmp").OrderBy(f => f.CreationTime).ToArray();
                imgs = new BitmapImage[files.Length];
                List<BitmapImage> bmp = new List<BitmapImage>();
                List<FileInfo> loadedFiles = new List<FileInfo>();
                for (int i = 0; i < files.Length; i++)
                {
                    try
                    {
                        BitmapImage bmp1 = new BitmapImage();
                        bmp1.BeginInit();
                        // OnLoad reads the whole file during EndInit so the file is not held open
                        // afterwards; Freeze makes the image read-only and usable across threads.
                        bmp1.CacheOption = BitmapCacheOption.OnLoad;
                        bmp1.UriSource = new Uri(files[i].FullName, UriKind.Absolute);
                        bmp1.EndInit();
                        bmp1.Freeze();

                        bmp.Add(bmp1);
                        loadedFiles.Add(files[i]);
                    }
                    catch (Exception loadEx)
                    {
                        // A file that fails to load is logged and left out of both lists.
                        CommonHelper.LogDebug("snapshot from video popup menu: load image failed,image path(" + files[i].FullName +
                                              "),error info(" + loadEx.Message + ")");
                    }
                }

                // Keeps only the files that loaded, so files[i] still matches imgs[i].
                files = loadedFiles.ToArray();
                total = bmp.Count;
                // Starts on the newest snapshot.
                showIndex = bmp.Count - 1;

                imgs = bmp.ToArray();
                SetImagePic();
            }
            catch (Exception ex)
            {
                // Any failure here, including one from the directory scan or SetImagePic, is
                // logged and not rethrown.
                CommonHelper.LogDebug("snapshot from video popup menu: read image failed,image path(" + imagePath +
                                      "),error info(" + ex.Message + "),stack trace(" + ex.StackTrace + ")");
            }
        }

        private void SetDescribe()
        {
            string txt = string.Empty;

            // Uses channelName, so SetImagePic must set it before calling this.
            txt += ResourceHelper.FindKey("LicenseNum") + ":" + dev.VechileNo + "\n";
            txt += ResourceHelper.FindKey("DeviceNum") + ":" + dev.DevID + "\n";
            txt += ResourceHelper.FindKey("SnapshotChannelColHeader") + ":" + channelName;

            TxtDescribe.Text = txt;
        }

        private void SetImagePic()
        {
            ImgShow.Source = imgs[showIndex];

            string name = Path.GetFileName(files[showIndex].FullName);
            // The channel is the file name up to the first hyphen, e.g. "CH2-x.bmp" gives "CH2";
            // with no hyphen the whole file name is used.
            channelName = name.Split(new string[] { "-" }, StringSplitOptions.None)[0];
            // Position is shown 1-based, e.g. index 2 of 5 gives "3/5".
            Title = string.Format("{0}-{1}[{2} {3}/{4}]", dev.VechileNo, channelName, ResourceHelper.FindKey("VideoSnap"), showIndex + 1, total);

            SetDescribe();
            // The remark box is refilled from the current file on every change, replacing any text
            // not yet saved.
            txtRemark.Text = FileHelper.ReadStrToFileEnd(files[showIndex]);
        }

        private void BtnBrower_OnClick(object sender, RoutedEventArgs e)
        {
            Process.Start(Path.GetDirectoryName(imagePath));
        }

        private void ImgLeft_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Wraps to the last image: with total 5, index 0 becomes -1 and then 4.
            showIndex--;
            if (showIndex < 0)
            {
                showIndex += total;
            }
            SetImagePic();
        }

        private void ImgRight_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Wraps to the first image: with total 5, index 4 becomes 5 and then 0.
            showIndex++;
            if (showIndex >= total)
            {
                showIndex -= total;
            }
            SetImagePic();
        }

        private void CkControl_OnClick(object sender, RoutedEventArgs e)
        {
            if (CkControl.IsChecked.Value)
            {
                ImgLeft.Visibility = Visibility.Visible;
                ImgRight.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden keeps the arrows' layout space, so the window does not reflow.
                ImgLeft.Visibility = Visibility.Hidden;
                ImgRight.Visibility = Visibility.Hidden;
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            string remark = txtRemark.Text.Trim();
            // Saves the trimmed remark against the file currently shown, then publishes a success
            // tip through the event aggregator.
            FileHelper.WriteStrToFileEnd(files[showIndex], remark);
            _iEventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = ResourceHelper.FindKey("OperateSuccess")
            });
        }

        private void Print_OnClick(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.PrintDialog printDialog = new System.Windows.Forms.PrintDialog { Document = printDocument };
            // Prints only when the user confirms; the page content comes from
            // PrintDocument_PrintPage.
            if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                printDocument.Print();
            }
        }
    }
}
