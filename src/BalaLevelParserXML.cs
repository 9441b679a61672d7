/// <summary>
/// The other name of the level parser: its statics are MironoLevelParserXML's.
/// </summary>
public class BalaLevelParserXML : MironoLevelParserXML
{
}
