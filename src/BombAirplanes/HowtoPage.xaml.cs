/*
 * Fills the how-to page's two text blocks in code with the rules of the two-player pen-and-paper
 * game and a note that this app is a single-player version, where the heads of three randomly
 * placed planes must be found.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace BombAirplanes
{
    public partial class HowtoPage : PhoneApplicationPage
    {
        public HowtoPage()
        {
            InitializeComponent();            
            instruction.Text = "炸飞机是一种双人完成的纸笔游戏，带有浓厚的推理色彩：\n1. 游戏准备时，两人在各自10X10的棋盘内画出3架飞机，飞机呈“士”字型，包括机头1格，机翼5格，机身1格和机尾3格组成，形如下：";
            con.Text = "2. 飞机可朝向上下左右方向之一，且飞机可相靠，但不能有重叠\n3. 游戏时双方轮流猜测对方所画飞机的机头位置，如猜中机头则对方报“沉”，猜中非机头的飞机部位对方报“中”，否则报“空”\n4. 根据对方的提示在自己的棋盘上进行标记和推理，最先猜中对方3架飞机机头的为胜\n本应用即为炸飞机游戏的单人版，玩家的任务为猜中随机放置的3架飞机的机头位置。每一步棋盘上均会有相应提示。\n感谢您的支持，祝您游戏愉快！并请期待后续的网络及蓝牙支持的双人版！";                   
        }
    }
}
