/*
 * Test shapes: a named top object that starts with an empty name and an empty element list,
 * holding numbered text elements.
 */
namespace OAWebAPI.Models
{
    public class TestTop
    {
        public TestTop()
        {
            this.Name = "";
            this.Elements = new List<TestElement>();
        }

        ~TestTop()
        {

            this.Elements = null;
        }
        public string Name { get; set; }
        public List<TestElement> Elements { get; set; }

    }
    public class TestElement
    {
        public int Number { get; set; }
        public string Text { get; set; }
    }
}
