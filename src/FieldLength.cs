using UnityEngine;

//класс хранит информацию о положении узлов поля в рамках одной линии (горизонтальной или вертикальной)
public class FieldLength
{
	public int positionStart;	//начало среза значений узлов на конкретной линии
	public int positionEnd;		//конец среза значений узлов на конкретной линии

	/// <summary>
	/// Values are stored as given, with no check against each other or the field size.
	/// </summary>
	public FieldLength(int posStart, int posEnd)
	{
		positionStart = posStart;
		positionEnd = posEnd;
	}
}
