/*
 * Shows a dial image on a canvas with six buttons set around it; pressing a button starts an
 * external program. Right-clicking the dial or clicking buttonR turns it back by 10 degrees, and
 * dragging it with the left button turns it by the angle the pointer sweeps around the centre.
 * Both paths add to the shared iAngle, so a drag continues from the last step and a step continues
 * from the last drag. A drag runs press, then moves, then release: the press sets bMoveFlag and
 * captures the mouse, each move turns the dial, and the release clears the flag.
 */
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RALMEREN
{
    public partial class Window1 : Window
    {
        private bool bMoveFlag;
        private double iAngle;
        private double x1;
        private double x2;
        private double y1;
        private double y2;
        private double cx1;
        private double cy1;
        private double cx2;
        private double cy2;

        public Window1()
        {
            InitializeComponent();
            // Bitmap(Type, string) loads the embedded resource "dial.png" found next to Window1's
            // type; it is then re-encoded as PNG so WPF can decode it.
            rectangle1.Source = resourceToBitmap(new System.Drawing.Bitmap(typeof(Window1), "dial.png")).ImageSource;

            // The pivot for the canvas rotation, in the canvas's own coordinates; it matches
            // cx2/cy2 only while the canvas is 500 by 500.
            cx1 = 250;
            cy1 = 250;
            // The centre used for drag angles. Positions come from the window's client area, where
            // the canvas sits at the top left, so this is the canvas's centre too: (250, 250).
            cx2 = canvas1.Width / 2;
            cy2 = canvas1.Height / 2;

            // Angles are in degrees, with positive values turning clockwise on screen, and each
            // button turns about its own centre; the buttons sit 60 degrees apart.
            buttonRenderTransform(button1, 90);
            buttonRenderTransform(button2, 150);
            buttonRenderTransform(button3, -150);
            buttonRenderTransform(button4, -90);
            buttonRenderTransform(button5, -30);
            buttonRenderTransform(button6, 30);

            // Handlers 2 to 6 take RoutedEventArgs; they still fit MouseButtonEventHandler because
            // MouseButtonEventArgs derives from RoutedEventArgs.
            button1.MouseLeftButtonDown += new MouseButtonEventHandler(button1_MouseLeftButtonDown);
            button2.MouseLeftButtonDown += new MouseButtonEventHandler(button2_MouseLeftButtonDown);
            button3.MouseLeftButtonDown += new MouseButtonEventHandler(button3_MouseLeftButtonDown);
            button4.MouseLeftButtonDown += new MouseButtonEventHandler(button4_MouseLeftButtonDown);
            button5.MouseLeftButtonDown += new MouseButtonEventHandler(button5_MouseLeftButtonDown);
            button6.MouseLeftButtonDown += new MouseButtonEventHandler(button6_MouseLeftButtonDown);

            rectangle1.MouseLeftButtonDown += new MouseButtonEventHandler(rectangle1_MouseLeftButtonDown);
            rectangle1.MouseMove += new MouseEventHandler(rectangle1_MouseMove);
            rectangle1.MouseLeftButtonUp += new MouseButtonEventHandler(rectangle1_MouseLeftButtonUp);
            rectangle1.MouseRightButtonDown += new MouseButtonEventHandler(rectangle1_MouseRightButtonDown);
        }

        private ImageBrush resourceToBitmap(System.Drawing.Bitmap img)
        {
            MemoryStream stream = new MemoryStream();
            img.Save(stream, ImageFormat.Png);
            // Save leaves the position at the end of the stream, so without this rewind the
            // decoder would read nothing.
            stream.Seek(0, SeekOrigin.Begin);
            BitmapFrame frame = BitmapFrame.Create(stream);
            ImageBrush brush = new ImageBrush();
            brush.ImageSource = frame;
            return brush;
        }

        private void buttonRenderTransform(Grid btn, double dAngle)
        {
            RotateTransform rotate = new RotateTransform();
            rotate.CenterX = btn.Width / 2;
            rotate.CenterY = btn.Height / 2;
            rotate.Angle = dAngle;
            btn.RenderTransform = rotate;
        }

        private void buttonRenderTransform(Button btn, double dAngle)
        {
            RotateTransform rotate = new RotateTransform();
            rotate.CenterX = btn.Width / 2;
            rotate.CenterY = btn.Height / 2;
            rotate.Angle = dAngle;
            btn.RenderTransform = rotate;
        }

        private void rectangle1Rotation()
        {
            // Each press turns the dial back by 10 degrees from wherever it stands, a drag included.
            // The angle is wrapped by a whole turn, so 0 gives 350, 10 gives 0 (kept as 360) and
            // 400 gives 30.
            iAngle -= 10;
            if (iAngle >= 360)
            {
                iAngle -= 360;
            }
            if (iAngle <= 0)
            {
                iAngle += 360;
            }

            // A new transform replaces the old one each time, so the angle is absolute rather than
            // added to the previous transform.
            RotateTransform rotate = new RotateTransform();
            rotate.CenterX = cx1;
            rotate.CenterY = cy1;
            rotate.Angle = iAngle;
            canvas1.RenderTransform = rotate;
        }

        private void rectangle1Rotation(double iAngle)
        {
            // The parameter hides the field, so only the drawn angle is wrapped and the field
            // keeps growing. C# % keeps the sign, so 725 gives 5 and -30 stays -30.
            iAngle %= 360;

            RotateTransform rotate = new RotateTransform();
            rotate.CenterX = cx1;
            rotate.CenterY = cy1;
            rotate.Angle = iAngle;
            canvas1.RenderTransform = rotate;
        }

        /// <summary>
        /// Uses the same 10-degree step as buttonR.
        /// </summary>
        private void rectangle1_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            rectangle1Rotation();
        }

        /// <summary>
        /// Buttons 1 to 6 each start one program, and only buttons 3 and 5 pass a web address as
        /// the argument.
        /// </summary>
        private void button1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("explorer.exe", "");
        }

        private void button2_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            Process.Start("notepad.exe", "");
        }

        private void button3_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            Process.Start("IExplore.exe", "www.company.example");
        }

        private void button4_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            Process.Start("mspaint.exe", "");
        }

        private void button5_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            Process.Start("IExplore.exe", "blog.example/808");
        }

        private void button6_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            Process.Start("calc.exe", "");
        }

        private void buttonR_Click(object sender, RoutedEventArgs e)
        {
            rectangle1Rotation();
        }

        private void rectangle1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Window coordinates put the pointer in the same space as cx2/cy2.
            x1 = e.GetPosition(this).X;
            y1 = e.GetPosition(this).Y;
            // Capturing the mouse keeps move and release events coming when the pointer leaves the
            // image during a drag.
            bMoveFlag = true;
            ((Image)sender).CaptureMouse();
        }

        private void rectangle1_MouseMove(object sender, MouseEventArgs e)
        {
            if (bMoveFlag)
            {
                x2 = e.GetPosition(this).X;
                y2 = e.GetPosition(this).Y;

                // Only the turn since the previous event is added; the reset below makes the next
                // move measure from here.
                iAngle += getRotatedDegree((float)x1, (float)y1, (float)x2, (float)y2, (float)cx2, (float)cy2);
                rectangle1Rotation(iAngle);

                x1 = e.GetPosition(this).X;
                y1 = e.GetPosition(this).Y;
            }
        }

        private void rectangle1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The angle stays in iAngle, so the next drag or step starts from where the dial
            // stopped.
            bMoveFlag = false;
            ((Image)sender).ReleaseMouseCapture();
        }

        /// <summary>
        /// Atan2 with y pointing down gives clockwise-positive angles, which matches
        /// RotateTransform. For example, with the centre at (250, 250), (350, 250) gives 0 and
        /// (250, 350) gives 90, so the result is +90, a quarter turn clockwise; % keeps the result
        /// between -360 and 360.
        /// </summary>
        private double getRotatedDegree(float x1, float y1, float x2, float y2, float cx, float cy)
        {
            double radToDeg = 180 / Math.PI;
            double startAngle = Math.Atan2(y1 - cy, x1 - cx) * radToDeg;
            double endAngle = Math.Atan2(y2 - cy, x2 - cx) * radToDeg;
            return (endAngle - startAngle) % 360;
        }
    }
}
