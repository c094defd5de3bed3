namespace VELVETRO
{
    /// <summary>
    /// An item of a combo box: the box shows Text, the code reads Tag.
    /// </summary>
    public class ComboItem
    {
        public string Text;
        public string Tag;

        public ComboItem(string Text, string Tag)
        {
            this.Text = Text;
            this.Tag = Tag;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
