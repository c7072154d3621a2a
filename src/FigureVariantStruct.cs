using System.Collections.Generic;
using UnityEngine;

//класс, сохраняющий в структуры данные о расположении блоков фигуры в узлах поля
//нужен для обработки поворота фигуры

public class FigureVariantStruct
{
	public Vector2 scaleColl2D;	//новый размер BoxCollider2D
	public Vector2 position2D;	//новая точка от местоположения фигуры во время перебора вариантов вставки

	public Enums.ColorNode colorFigure;	//цвет фигуры
	public Enums.FigureForm nextRotateForm;	//форма следующего поворота

	public int count_rotate_variants;	//сколько раз фигура может поварачиваться.
	//имеет значение для симметричных форм, например, блок 2x2 имеет только 1 вариант. А F - 4 варианта

	public List<FigurePos> listFP = new List<FigurePos>();//класс FigurePos выясняет положение ячеек фигуры в x, y координатах
}

/// <summary>
/// One block's cell offset inside a figure. It is a class, so lists holding it share the same
/// objects.
/// </summary>
public class FigurePos
{
	public int x;//x позиция
	public int y;//y позиция

	public FigurePos(int _x, int _y)
	{
		x = _x;
		y = _y;
	}
}
