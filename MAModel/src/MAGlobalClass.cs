/*
 * Static state shared across the model: the active mechanism and world, drawing colors, the input
 * trajectory choice that MAAssembly reads, and trace point lists that mechanisms rebuild.
 * DegreeToRadians(180) returns pi, and RadiansToDegree reverses it.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

namespace MAModel
{
    public class MAGlobalClass
    {
        public static MAAssembly ActiveMechanism;
        public static MAWorld World;

        public static Color BackgroundColor = Color.White;
        public static Color PinColor = Color.Brown;

        public static JointTrajectory InputJointTrajectory;

        public static List<MAPoints> TracePointList;
        public static List<MAPoints> TracePointList1;
        public static bool ShowTrace = true;
        public static bool IsTracing = false;
        public static bool PlayForward;
        public static int TraceStartFrame;

        public static double DegreeToRadians(double _degree)
        {
            return _degree * Math.PI / 180;
        }

        public static double RadiansToDegree(double _radians)
        {
            return _radians * 180 / Math.PI;
        }
    }
}
