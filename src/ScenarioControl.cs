//剧情中某个方面可以使用的方法，怪兽出生之类的
public class ScenarioControl {
}
